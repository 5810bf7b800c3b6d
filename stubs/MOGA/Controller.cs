// Stand-in for the MOGA controller plugin: one device whose connection, product version, keys and axes the example sets.
using System.Collections.Generic;
using UnityEngine;

public static class ControllerDevice
{
    public static int connection = Controller.ACTION_DISCONNECTED;
    public static int productVersion = Controller.ACTION_VERSION_MOGA;
    public static HashSet<int> pressed = new HashSet<int>();
    public static Dictionary<int, float> axes = new Dictionary<int, float>();
}

public class Controller
{
    public const int STATE_CONNECTION = 1;
    public const int STATE_CURRENT_PRODUCT_VERSION = 4;
    public const int ACTION_DISCONNECTED = 0;
    public const int ACTION_CONNECTED = 1;
    public const int ACTION_VERSION_MOGA = 0;
    public const int ACTION_VERSION_MOGAPRO = 1;
    public const int KEYCODE_DPAD_UP = KeyEvent.KEYCODE_DPAD_UP;
    public const int KEYCODE_DPAD_DOWN = KeyEvent.KEYCODE_DPAD_DOWN;
    public const int KEYCODE_DPAD_LEFT = KeyEvent.KEYCODE_DPAD_LEFT;
    public const int KEYCODE_DPAD_RIGHT = KeyEvent.KEYCODE_DPAD_RIGHT;

    bool listening;

    /// <summary>
    /// This stub ignores the Java object it is given, unlike the MOGA plugin's Controller, which
    /// forwards its calls to it. Here the answers come from ControllerDevice instead.
    /// </summary>
    public Controller(AndroidJavaObject controller) { }

    public static AndroidJavaObject getInstance(AndroidJavaObject activity)
    {
        return new AndroidJavaObject("com.bda.controller.Controller", activity);
    }

    public bool init() { listening = true; return true; }
    public void onResume() { listening = true; }
    public void onPause() { listening = false; }
    public void exit() { listening = false; }

    public int getState(int state)
    {
        if (state == STATE_CONNECTION) return listening ? ControllerDevice.connection : ACTION_DISCONNECTED;
        if (state == STATE_CURRENT_PRODUCT_VERSION) return ControllerDevice.productVersion;
        return 0;
    }

    public int getKeyCode(int keyCode)
    {
        return listening && ControllerDevice.pressed.Contains(keyCode) ? KeyEvent.ACTION_DOWN : KeyEvent.ACTION_UP;
    }

    public float getAxisValue(int axis)
    {
        float value;
        return listening && ControllerDevice.axes.TryGetValue(axis, out value) ? value : 0f;
    }
}

public static class KeyEvent
{
    public const int ACTION_DOWN = 0;
    public const int ACTION_UP = 1;
    public const int KEYCODE_DPAD_UP = 19;
    public const int KEYCODE_DPAD_DOWN = 20;
    public const int KEYCODE_DPAD_LEFT = 21;
    public const int KEYCODE_DPAD_RIGHT = 22;
    public const int KEYCODE_BUTTON_A = 96;
    public const int KEYCODE_BUTTON_SELECT = 109;
}

public static class MotionEvent
{
    public const int AXIS_X = 0;
    public const int AXIS_Y = 1;
}
