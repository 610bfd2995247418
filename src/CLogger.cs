/*
 * Keeps the last 100 log lines in a static list. While the shared show-logger flag is on, it draws
 * them with a scrollbar in a 200-pixel panel at the top of the screen. F1 toggles the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CLogger : MonoBehaviour {
    public CLogger() {

    }

    private static List<string> messages_ = new List<string>();
    private static float scroll_pos = 0;
    private static DateTime prevTime;
    public static void Log(string msg) {
        Main.Log(msg);
        Log(msg, false);
    }

    public static void Log(string msg, bool bTime) {
        if(bTime) {
            // Timed mode appends the seconds since the previous timed call, or since Start for the
            // first one.
            var temp = DateTime.Now - prevTime;
            prevTime = DateTime.Now;

            msg = msg + " Now:" + DateTime.Now + "Used:" + temp.TotalSeconds;
        }

        messages_.Add(msg);
        // Capped at 100 entries by dropping the oldest when the 101st arrives.
        if(messages_.Count == 101) {
            messages_.RemoveAt(0);
        }

        // Pins the view to the latest 10 lines, so 25 messages put the scroll position at 15.
        if(messages_.Count > 10) {
            scroll_pos = messages_.Count - 10;
        }
    }

    void OnGUI() {
        if(CGlobleConfig.bShowLogger) {
            GUI.depth = -300;
            GUI.BeginGroup(new Rect(0, 0, Screen.width, 200));

            GUI.Box(new Rect(0, 0, Screen.width, 200), string.Empty);

            if(messages_.Count > 10)
                scroll_pos = GUI.VerticalScrollbar(new Rect(Screen.width - 20, 0f, 20f, 200f), scroll_pos, 10f, 0f, messages_.Count);

            for(int i = 0; i < messages_.Count; ++i) {
                // Draws rows from scroll_pos-1 through scroll_pos+10, each 20 pixels high and
                // offset so that row scroll_pos lands at the top.
                if(i > scroll_pos + 10)
                    break;

                if(i + 1 >= scroll_pos) {
                    GUI.Label(new Rect(2, (i - scroll_pos) * 20, Screen.width - 22, 20), messages_[i]);
                }
            }

            GUI.EndGroup();
        }
    }

    void Start() {
        prevTime = DateTime.Now;
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.F1))
            CGlobleConfig.bShowLogger = !CGlobleConfig.bShowLogger;
    }
}
