using System;
using System.Xml;
using System.IO;
using UnityEngine;

public class PlayerInfo : object
{
    public string id;
    public string name;
    public int score;
}

/// <summary>
/// Static store for ten high scores and the audio flag, kept in one XML file under
/// persistentDataPath. p is only filled by ReadAllScoreElements.
/// </summary>
public class ScoresXML : object
{
	//this holds our high scores from our xml file
    private static XmlDocument doc;
    private static string _data;

    public static bool bAudioEnabled;
	public static bool bConnectMsgDisplayed;
	
    //location for where we will be saving our file
    static String _FileLocation = (Application.persistentDataPath + "/");
	
    //name of the file we will be saving
    static String _FileName = _FileLocation + "SpaceApeScoreFile.xml";

	//create a total of 10 spots for 10 possible high scores
    public static PlayerInfo[] p = new PlayerInfo[10];

	/// <summary>
	/// Overwrites the file with ten defaults: IDs 0 to 9, name "Player", score 0. Audio is written
	/// from the current bAudioEnabled value.
	/// </summary>
	public static void CreateNewScoresFile()
	{
		//lets tell how we are going to create our file
        XmlWriterSettings settings = new XmlWriterSettings();

        //we want to indent everything to make it more easy to read
        settings.Indent = true;

        //create a new XML write by creating a brand new xml file
        XmlWriter writer = XmlWriter.Create(_FileName, settings);
		
        //write the beginning of our document
        writer.WriteStartDocument();
        writer.WriteComment("This file is generated.");
        writer.WriteStartElement("Players"); //all 10 players scores

        //write out 10 blank players with defualt values
        for (int i = 0; i < 10; i++)
        {
            writer.WriteStartElement("Player");
            writer.WriteElementString("ID", i.ToString());
            writer.WriteElementString("Name", "Player");
            writer.WriteElementString("Score", "000000000");
            writer.WriteEndElement();
        }
		
        writer.WriteStartElement("Audio");
        writer.WriteElementString("Enabled", bAudioEnabled.ToString());
        writer.WriteEndElement();

        //finish writing out completed file
        writer.WriteEndElement();
        writer.WriteEndDocument();
		
        writer.Flush();
        writer.Close();
	}

	public static void ReadAllScoreElements()
	{
        //Check if the file exists, if not create it.
        Debug.Log(_FileName);
		
        // Creating the file on first run means the reader below always has something to open.
        if (!File.Exists(_FileName))
		{
            CreateNewScoresFile();
		}
		
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.IgnoreWhitespace = true;
		
        // The reader expects exactly the layout both writers produce: Players, then ten Player
        // elements holding ID, Name and Score in that order, then Audio/Enabled. A different order
        // or count throws.
        using (XmlReader reader = XmlReader.Create(_FileName, settings))
        {
            reader.MoveToContent();
            reader.ReadStartElement("Players");
			
            for (int i = 0; i < 10; i++)
            {
                p[i] = new PlayerInfo();

                reader.ReadStartElement("Player");
                p[i].id = reader.ReadElementContentAsString("ID", string.Empty);
                p[i].name = reader.ReadElementContentAsString("Name", string.Empty);
                p[i].score = reader.ReadElementContentAsInt("Score", string.Empty);
                reader.ReadEndElement();
			}

            reader.ReadStartElement("Audio");
            string isAudioEnabled = reader.ReadElementContentAsString("Enabled", string.Empty);
			// bool.ToString writes "False", hence ToLower. Any other value, including an empty
			// one, turns audio on.
			if (isAudioEnabled.ToLower() == "false")
			{
				bAudioEnabled = false;
			}
			else
			{
				bAudioEnabled = true;
			}

            reader.ReadEndElement();
        }
	}
	
	/// <summary>
	/// Every slot of p is dereferenced, so ReadAllScoreElements must run first. The layout matches
	/// CreateNewScoresFile so the reader accepts it.
	/// </summary>
	public static void CreateEdittedScoresFile()
	{
		//lets tell how we are going to create our file
        XmlWriterSettings settings = new XmlWriterSettings();

        //we want to indent everything to make it more easy to read
        settings.Indent = true;

        //create a new XML write by creating a brand new xml file
        XmlWriter writer = XmlWriter.Create(_FileName, settings);

        //write the beginning of our document
        writer.WriteStartDocument();
        writer.WriteComment("This file is generated.");
        writer.WriteStartElement("Players"); //all 10 players scores
			
        for (int i = 0; i < 10; i++)
        {
            writer.WriteStartElement("Player");
            writer.WriteElementString("ID", p[i].id);
            writer.WriteElementString("Name", p[i].name);
            writer.WriteElementString("Score", p[i].score.ToString());
            writer.WriteEndElement();
        }
			
        writer.WriteStartElement("Audio");
        writer.WriteElementString("Enabled", bAudioEnabled.ToString());
        writer.WriteEndElement();
			
        //finish writing out completed file
        writer.WriteEndElement();
        writer.WriteEndDocument();
			
        writer.Flush();
        writer.Close();
	}
	
}
