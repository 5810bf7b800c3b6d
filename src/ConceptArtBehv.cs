using UnityEngine;
using System.Collections;

public class ConceptArtBehv : MonoBehaviour {

	public GameObject backButton;
	public GameObject conceptTitleGO;

	public Texture2D conceptTitle;
	public Texture2D credits;

	public Texture2D[] textures;
	public UIScrollList scrollList;

	float timer;
	// Use this for initialization
	IEnumerator Start () {
		//settings any of these textures to the plane

		//first show the concept art prototype title
		Material conceptMat = new Material(Shader.Find("Unlit/Texture"));
		conceptMat.mainTexture = conceptTitle;
		conceptTitleGO.renderer.material = conceptMat;
		// Each title card stays up for three seconds before the next step.
		yield return new WaitForSeconds(3);
		//then show the credits title
		Material creditsMat = new Material(Shader.Find("Unlit/Texture"));
		creditsMat.mainTexture = credits;
		conceptTitleGO.renderer.material = creditsMat;
		yield return new WaitForSeconds(3);
		//destroy the title screens
		Destroy(conceptTitleGO);
		if(textures.Length > 0)
		{
			int i = 0;
			// Item i of the scroll list receives texture i, so the list must hold at least as many
			// scene items as there are textures.
			foreach(Texture2D t in textures)
			{
				Material tex = new Material(Shader.Find("Unlit/Texture"));
				tex.mainTexture =textures[i];
				// Each list item needs a child named "picplane" with a renderer to show the art.
				scrollList.sceneItems[i].transform.FindChild("picplane").renderer.material = tex;
				i++;
			}
			// Skipped when there are no textures, so an empty list is not scrolled.
			scrollList.ScrollToItem(0, 0.2f);			
		}
}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	//back to menu
	void BackButton()
	{
		Application.LoadLevel("Menu Scene");
	}
}
