// Stand-in for the native plugins (namespace VoxelBusters.NativePlugins): dialogs, share sheet and
// rating prompt are logged instead of shown; an alert dialog stays open until AnswerDialog.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public delegate void AlertDialogCompletion(string buttonPressed);

    /// <summary>Called when the share sheet is done; the stand-in's sheet is never done.</summary>
    public delegate void SharingCompletion(string result);

    public static class NPBinding
    {
        public static readonly UI UI = new UI();
        public static readonly Sharing Sharing = new Sharing();
        public static readonly Utility Utility = new Utility();
    }

    public class UI
    {
        string[] openButtons;
        AlertDialogCompletion openCallback;

        internal UI()
        {
            Engine.SceneUnloaded += () =>
            {
                openButtons = null;
                openCallback = null;
            };
        }

        /// <summary>Logs the dialog; it stays open (replacing any open one) until AnswerDialog.</summary>
        public void ShowAlertDialogWithMultipleButtons(string title, string message, string[] buttons,
            AlertDialogCompletion onCompletion)
        {
            openButtons = buttons;
            openCallback = onCompletion;
            Debug.Log("Dialog: " + title + " - " + message + " [" + string.Join("] [", buttons) + "]");
        }

        /// <summary>
        /// Closes the open dialog as if the player pressed the button with this label, and calls
        /// its callback. False, doing nothing, when no dialog is open or no button has this label.
        /// </summary>
        public bool AnswerDialog(string label)
        {
            if (openButtons == null || Array.IndexOf(openButtons, label) < 0) return false;
            AlertDialogCompletion callback = openCallback;
            openButtons = null;
            openCallback = null;
            Debug.Log("Dialog: answered " + label);
            callback?.Invoke(label);
            return true;
        }

        /// <summary>Only places popovers on tablets; nothing to do here.</summary>
        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }

    public class ShareSheet
    {
        bool screenShot;

        public string Text { get; set; }

        public void AttachScreenShot()
        {
            screenShot = true;
        }

        internal bool HasScreenShot => screenShot;
    }

    public class Sharing
    {
        internal Sharing() { }

        /// <summary>Logs the sheet; onCompletion is never called.</summary>
        public void ShowView(ShareSheet sheet, SharingCompletion onCompletion)
        {
            Debug.Log("Share sheet: " + sheet.Text + (sheet.HasScreenShot ? " (with screenshot)" : " (no screenshot)"));
        }
    }

    public class Utility
    {
        public readonly RateMyApp RateMyApp = new RateMyApp();

        internal Utility() { }
    }

    public class RateMyApp
    {
        string title, message, laterButton, rateItButton, neverButton;

        internal RateMyApp() { }

        public void SetTextValues(string title, string message, string laterButton, string rateItButton,
            string neverButton)
        {
            this.title = title;
            this.message = message;
            this.laterButton = laterButton;
            this.rateItButton = rateItButton;
            this.neverButton = neverButton;
        }

        /// <summary>Logs the rating dialog with the texts set last.</summary>
        public void AskForReviewDve()
        {
            Debug.Log("Rating dialog: " + title + " - " + message + " [" + laterButton + "] [" + rateItButton + "] [" + neverButton + "]");
        }
    }

    public static class NPSettings
    {
        public static class Application
        {
            public static string StoreIdentifier { get; set; } = "com.example.game";
        }
    }
}
