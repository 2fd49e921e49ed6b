/*
 * Wraps the comctl32 task dialog. Callers set the properties, then Show copies them into a packed
 * native configuration, allocates unmanaged arrays for the radio and command buttons, and calls
 * TaskDialogIndirect, which blocks until the dialog closes. While the dialog is open, the native
 * side calls OnNotify, which decodes each notification's parameters into a NotificationInfo and
 * passes it to Callback. Show frees the button arrays whether the call returns or throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace App.Notifications
{
    /// <summary>
    /// Receives the task dialog's notifications.
    /// </summary>
    public delegate void TaskDialogCallback(NotificationInfo info);

    /// <summary>
    /// One radio or command button of the task dialog.
    /// </summary>
    public class TaskDialogButton
    {
        public int ButtonId { get; set; }
        public string ButtonText { get; set; }
    }

    /// <summary>
    /// The Vista+ task dialog, shown through comctl32's TaskDialogIndirect.
    /// </summary>
    public class TaskDialog
    {
        /// <summary>
        /// Both button arrays start empty, so Show can read their Length and pass zero pointers
        /// without null checks.
        /// </summary>
        public TaskDialog()
        {
            RadioButtons = new TaskDialogButton[0];
            Buttons = new TaskDialogButton[0];
        }

        /// <summary>True on Windows NT 6 (Vista) or later, where comctl32 has the task dialog.</summary>
        public static bool IsAvailableOnThisOS
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
        }

        public string WindowTitle { get; set; }
        public string MainInstruction { get; set; }
        public string Content { get; set; }
        public string ExpandedInformation { get; set; }
        public string Footer { get; set; }
        public string VerificationText { get; set; }
        public string ExpandedControlText { get; set; }
        public string CollapsedControlText { get; set; }
        public TaskDialogButton[] RadioButtons { get; set; }
        public TaskDialogButton[] Buttons { get; set; }
        /// <summary>Index in RadioButtons of the radio button checked at first.</summary>
        public int DefaultRadioButton { get; set; }
        /// <summary>Index in Buttons of the default command button.</summary>
        public int DefaultButton { get; set; }
        public CommonButtonFlags CommonButtons { get; set; }
        public IconSet MainIcon { get; set; }
        public IconSet FooterIcon { get; set; }
        public TaskDialogCallback Callback { get; set; }
        public bool EnableHyperlinks { get; set; }
        public bool AllowDialogCancellation { get; set; }
        public bool UseCommandLinks { get; set; }
        public bool UseCommandLinksNoIcon { get; set; }
        public bool ExpandFooterArea { get; set; }
        public bool ExpandedByDefault { get; set; }
        public bool VerificationFlagChecked { get; set; }
        public bool ShowProgressBar { get; set; }
        public bool ShowMarqueeProgressBar { get; set; }
        public bool CallbackTimer { get; set; }
        public bool PositionRelativeToWindow { get; set; }
        public bool RightToLeftLayout { get; set; }
        public bool NoDefaultRadioButton { get; set; }
        public bool CanBeMinimized { get; set; }

        /// <summary>
        /// Shows the dialog and returns the ID of the button that closed it.
        /// </summary>
        public int Show(IWin32Window owner, out bool verificationFlagChecked, out int radioButtonResult)
        {
            TaskDialogConfig config = new TaskDialogConfig();
            // cbSize must equal the marshalled size of the struct, and Pack = 1 leaves no padding
            // between its fields.
            config.cbSize = (uint)Marshal.SizeOf(typeof(TaskDialogConfig));
            config.hwndParent = owner == null ? IntPtr.Zero : owner.Handle;
            // Each true option adds its bit and each false one adds 0. With only EnableHyperlinks
            // and UseCommandLinks set, dwFlags is 0x0001 | 0x0010 = 0x0011.
            config.dwFlags = Flag(EnableHyperlinks, 0x0001) | Flag(AllowDialogCancellation, 0x0008) | Flag(UseCommandLinks, 0x0010)
                | Flag(UseCommandLinksNoIcon, 0x0020) | Flag(ExpandFooterArea, 0x0040) | Flag(ExpandedByDefault, 0x0080)
                | Flag(VerificationFlagChecked, 0x0100) | Flag(ShowProgressBar, 0x0200) | Flag(ShowMarqueeProgressBar, 0x0400)
                | Flag(CallbackTimer, 0x0800) | Flag(PositionRelativeToWindow, 0x1000) | Flag(RightToLeftLayout, 0x2000)
                | Flag(NoDefaultRadioButton, 0x4000) | Flag(CanBeMinimized, 0x8000);
            config.dwCommonButtons = (int)CommonButtons;
            config.pszWindowTitle = NullIfEmpty(WindowTitle);
            // The IconSet value itself goes in as the icon handle; an unset property is 0, which
            // gives a zero handle.
            config.hMainIcon = (IntPtr)(int)MainIcon;
            config.pszMainInstruction = NullIfEmpty(MainInstruction);
            config.pszContent = NullIfEmpty(Content);
            config.cButtons = (uint)Buttons.Length;
            config.pButtons = ToNative(Buttons);
            // DefaultButton is an index into Buttons, but the native field wants a button ID. With
            // IDs 101 and 102, index 1 gives 102, and an index past the end gives 0.
            config.nDefaultButton = DefaultButton < Buttons.Length ? Buttons[DefaultButton].ButtonId : 0;
            config.cRadioButtons = (uint)RadioButtons.Length;
            config.pRadioButtons = ToNative(RadioButtons);
            config.nDefaultRadioButton = DefaultRadioButton < RadioButtons.Length ? RadioButtons[DefaultRadioButton].ButtonId : 0;
            config.pszVerificationText = NullIfEmpty(VerificationText);
            config.pszExpandedInformation = NullIfEmpty(ExpandedInformation);
            config.pszExpandedControlText = NullIfEmpty(ExpandedControlText);
            config.pszCollapsedControlText = NullIfEmpty(CollapsedControlText);
            config.hFooterIcon = (IntPtr)(int)FooterIcon;
            config.pszFooter = NullIfEmpty(Footer);
            // Passes a delegate bound to this instance. The marshaller gives the native side a
            // function pointer to it, which is valid only while the delegate is reachable.
            config.pfCallback = OnNotify;

            try
            {
                int button;
                // Blocks until the dialog closes; the button, radioButtonResult and
                // verificationFlagChecked values come back through the native out pointers.
                TaskDialogIndirect(ref config, out button, out radioButtonResult, out verificationFlagChecked);
                return button;
            }
            finally
            {
                FreeNative(config.pButtons, Buttons.Length);
                FreeNative(config.pRadioButtons, RadioButtons.Length);
                // Keeps the callback delegate reachable until this point, so the garbage collector
                // can't collect it while the dialog may still call it.
                GC.KeepAlive(config.pfCallback);
            }
        }

        /// <summary>
        /// Fills only the fields its notification carries; other codes, such as Created or
        /// Destroyed, pass just the code. It returns 0 for every notification, including when
        /// Callback is null.
        /// </summary>
        private int OnNotify(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam, IntPtr refData)
        {
            if (Callback != null)
            {
                NotificationInfo info = new NotificationInfo();
                info.Notification = (Notification)msg;
                switch (info.Notification)
                {
                    case Notification.ButtonClicked:
                    case Notification.RadioButtonClicked:
                        info.ButtonId = wParam.ToInt32();
                        break;
                    case Notification.HyperlinkClicked:
                        // lParam points to a UTF-16 string, which is copied here into a managed
                        // one.
                        info.Hyperlink = Marshal.PtrToStringUni(lParam);
                        break;
                    case Notification.Timer:
                        info.TimerTickCount = (uint)wParam.ToInt64();
                        break;
                    case Notification.VerificationClicked:
                        // Any nonzero wParam counts as true, both here and for the expando state
                        // below.
                        info.VerificationFlagChecked = wParam != IntPtr.Zero;
                        break;
                    case Notification.ExpandoButtonClicked:
                        info.Expanded = wParam != IntPtr.Zero;
                        break;
                }
                Callback(info);
            }
            return 0;
        }

        private static int Flag(bool value, int flag)
        {
            return value ? flag : 0;
        }

        /// <summary>
        /// Empty and null text both become null, so the native field gets a null pointer rather
        /// than an empty string.
        /// </summary>
        private static string NullIfEmpty(string text)
        {
            return string.IsNullOrEmpty(text) ? null : text;
        }

        /// <summary>
        /// Builds one unmanaged block of NativeButton records, each at offset i * size. On a 64-bit
        /// process size is 12 (a 4-byte ID and an 8-byte pointer), so the second record starts at
        /// 12. StructureToPtr allocates each text as a native string, and false skips freeing old
        /// contents because the block is new. An empty array gives a zero pointer and no
        /// allocation.
        /// </summary>
        private static IntPtr ToNative(TaskDialogButton[] buttons)
        {
            if (buttons.Length == 0)
                return IntPtr.Zero;
            int size = Marshal.SizeOf(typeof(NativeButton));
            IntPtr array = Marshal.AllocHGlobal(size * buttons.Length);
            for (int i = 0; i < buttons.Length; i++)
            {
                NativeButton button = new NativeButton();
                button.nButtonID = buttons[i].ButtonId;
                button.pszButtonText = buttons[i].ButtonText;
                Marshal.StructureToPtr(button, new IntPtr(array.ToInt64() + i * size), false);
            }
            return array;
        }

        private static void FreeNative(IntPtr array, int count)
        {
            if (array == IntPtr.Zero)
                return;
            int size = Marshal.SizeOf(typeof(NativeButton));
            for (int i = 0; i < count; i++)
                Marshal.DestroyStructure(new IntPtr(array.ToInt64() + i * size), typeof(NativeButton));
            Marshal.FreeHGlobal(array);
        }

        /// <summary>
        /// The native callback's signature, which OnNotify matches; its int result goes back to the
        /// dialog.
        /// </summary>
        private delegate int TaskDialogCallbackProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam, IntPtr refData);

        /// <summary>
        /// With Pack = 1 the text pointer starts right after the 4-byte ID, with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        private struct NativeButton
        {
            public int nButtonID;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszButtonText;
        }

        /// <summary>
        /// The fields must stay in the native structure's order and types. Show never assigns
        /// hInstance, lpCallbackData or cxWidth, so they stay zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        private struct TaskDialogConfig
        {
            public uint cbSize;
            public IntPtr hwndParent;
            public IntPtr hInstance;
            public int dwFlags;
            public int dwCommonButtons;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszWindowTitle;
            public IntPtr hMainIcon;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszMainInstruction;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszContent;
            public uint cButtons;
            public IntPtr pButtons;
            public int nDefaultButton;
            public uint cRadioButtons;
            public IntPtr pRadioButtons;
            public int nDefaultRadioButton;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszVerificationText;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszExpandedInformation;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszExpandedControlText;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszCollapsedControlText;
            public IntPtr hFooterIcon;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszFooter;
            public TaskDialogCallbackProc pfCallback;
            public IntPtr lpCallbackData;
            public uint cxWidth;
        }

        /// <summary>
        /// PreserveSig = false turns a failing HRESULT into a thrown exception instead of a return
        /// value, and the out bool is marshalled as a 4-byte Windows BOOL.
        /// </summary>
        [DllImport("comctl32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void TaskDialogIndirect([In] ref TaskDialogConfig config, out int button, out int radioButton, out bool verificationFlagChecked);
    }
}
