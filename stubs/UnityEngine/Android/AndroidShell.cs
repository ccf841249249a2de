// Stand-in only: the app's Android shell and its SDKs behind AndroidJavaClass/AndroidJavaObject: what they were asked, and their answers.
using System.Collections.Generic;

namespace UnityEngine
{
    // One call made on the Java side: the class of the object, the method and its arguments.
    public sealed class AndroidCall
    {
        public string ClassName;
        public string Method;
        public object[] Args;

        public override string ToString() { return ClassName + "." + Method + "(" + string.Join(", ", Args) + ")"; }
    }

    public static class AndroidShell
    {
        // Every Call and CallStatic, in order. FrameDriver.Reset clears it, as does ClearCalls.
        public static readonly List<AndroidCall> Calls = new List<AndroidCall>();

        // The shell's answers to the get_ queries (strings, as UnitySendMessage passes them).
        public static string UIType, ShowVideoButton, ShowCommentButton, ShowAdLevel, NoTestPercent;

        static AndroidShell()
        {
            ResetSettings();
            FrameDriver.WorldReset += () => { Calls.Clear(); ResetSettings(); };
        }

        static void ResetSettings()
        {
            UIType = "1";
            ShowVideoButton = "1";
            ShowCommentButton = "1";
            ShowAdLevel = "0";       // GlobalValue.GetShowAdsLevel's own default
            NoTestPercent = "100";   // GlobalValue.GetNoTest_BL's own default
        }

        public static void ClearCalls() { Calls.Clear(); }

        internal static void Record(string className, string method, object[] args)
        {
            Calls.Add(new AndroidCall { ClassName = className, Method = method, Args = args ?? new object[0] });
        }

        // The activity's answer to a call: UnitySendMessage to "Main Camera" at the next frame, or nothing.
        internal static void Answer(string method, object[] args)
        {
            switch (method)
            {
                case "get_UI_Type": Send("GetUIType", UIType); break;
                case "get_Show_Video_Button": Send("GetValueOfVideoCallback", ShowVideoButton); break;
                case "get_Show_Cm_Button": Send("GetValueOfCommentCallback", ShowCommentButton); break;
                case "get_Show_Ad_Level": Send("GetShowAdsLevel", ShowAdLevel); break;
                case "get_NoTest_BL": Send("GetPercentCallback", NoTestPercent); break;
                case "show_Inter_Video_Ad": Send("GetVideoCallback", "true"); break;     // the ad was watched
                case "show_Cm_Dialog": Send("GetCmCallback", "true"); break;             // the review was left
                case "SDKPay": Send("GetPayCallback", "false"); break;                   // billing always answers unpaid
                case "check_Budan_Now": Send("GetBudanCallback", "0"); break;            // no unfinished order
                case "showToast": Debug.Log("Toast: " + (args.Length > 0 ? args[0] : "")); break;
                case "gameExit": Application.Quit(); break;
                // show_Ex_Dialog (no exchange code is redeemed), show_Inter_Ad, in_Maps_Screen, in_Game_Screen,
                // JD_MoreGame, checkSendFlag_Again, show_Phone_Vibrator, startActivity: recorded only.
            }
        }

        static void Send(string method, string value)
        {
            FrameDriver.AtNextFrame(() => GameObject.Find("Main Camera")?.SendMessage(method, value, SendMessageOptions.DontRequireReceiver));
        }
    }
}
