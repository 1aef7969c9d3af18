// Stand-in for Android Goodies' share dialogs: each share request is recorded, nothing else.
using System.Collections.Generic;
using UnityEngine;

namespace DeadMosquito.AndroidGoodies
{
    public static class AGShare
    {
        /// <summary>The share requests, e.g. "ShareText|subject|text".</summary>
        public static readonly List<string> Calls = new List<string>();

        public static void ShareText(string subject, string text, bool withChooser, string chooserTitle)
            => Calls.Add("ShareText|" + subject + "|" + text);

        public static void ShareTextWithImage(string subject, string text, Texture2D image, bool withChooser, string chooserTitle)
            => Calls.Add("ShareTextWithImage|" + subject + "|" + text + "|" + (image != null ? image.name : ""));
    }
}
