namespace App.Notifications
{
    /// <summary>
    /// The common buttons a dialog offers.
    /// </summary>
    public enum DialogButtons
    {
        YesNo,
        YesNoCancel,
        OKCancel,
        OK,
        Close,
        Cancel,
        None
    }

    /// <summary>
    /// The icon a dialog shows beside its main instruction or footer.
    /// </summary>
    public enum MessageButtons
    {
        None,
        Information,
        Warning,
        Error
    }

    /// <summary>
    /// The task dialog's common buttons (TDCBF_*).
    /// </summary>
    [System.Flags]
    public enum CommonButtonFlags
    {
        None = 0,
        OK = 0x0001,
        Yes = 0x0002,
        No = 0x0004,
        Cancel = 0x0008,
        Close = 0x0020
    }

    /// <summary>
    /// The task dialog's stock icons (TD_*_ICON).
    /// </summary>
    public enum IconSet
    {
        Warning = 0xFFFF,
        Error = 0xFFFE,
        Information = 0xFFFD
    }

    /// <summary>
    /// The task dialog's notification codes (TDN_*).
    /// </summary>
    public enum Notification
    {
        Created = 0,
        Navigated = 1,
        ButtonClicked = 2,
        HyperlinkClicked = 3,
        Timer = 4,
        Destroyed = 5,
        RadioButtonClicked = 6,
        DialogConstructed = 7,
        VerificationClicked = 8,
        Help = 9,
        ExpandoButtonClicked = 10
    }
}
