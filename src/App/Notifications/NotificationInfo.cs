/*
 * Holds the state tied to one notification as a plain mutable record: each property reads and
 * writes its own backing field directly, with no validation, change events or locking.
 */
using System;
using System.Windows.Forms;


namespace App.Notifications
{
    public class NotificationInfo
    {
        /// <summary>
        /// Starts as Created, the enumeration's zero, until a Notification is assigned.
        /// </summary>
        Notification mNotification;
        Int32 mButtonId;
        /// <summary>
        /// Null until assigned, since nothing initializes it.
        /// </summary>
        string mHyperlink;
        /// <summary>
        /// Unsigned, so it never holds a negative count; every field starts at its type's default
        /// of 0, false or null.
        /// </summary>
        UInt32 mTimerTickCount;
        Boolean mVerificationFlagChecked;
        Boolean mExpanded;

        public Notification Notification
        {
            get { return mNotification; }
            set { mNotification = value; }
        }
        public Int32 ButtonId
        {
            get { return mButtonId; }
            set { mButtonId = value; }
        }
        public string Hyperlink
        {
            get { return mHyperlink; }
            set { mHyperlink = value; }
        }
        public UInt32 TimerTickCount
        {
            get { return mTimerTickCount; }
            set { mTimerTickCount = value; }
        }
        public bool VerificationFlagChecked
        {
            get { return mVerificationFlagChecked; }
            set { mVerificationFlagChecked = value; }
        }
        public bool Expanded
        {
            get { return mExpanded; }
            set { mExpanded = value; }
        }

    }
}
