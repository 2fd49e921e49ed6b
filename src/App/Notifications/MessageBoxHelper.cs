namespace App.Notifications
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	/// <summary>
	/// Class that gives the ability to show the Task Dialog quickly with bare minimum parameters.
	/// </summary>
	public static class MessageBoxHelper
	{
		#region Fields

		/// <summary>
		/// Indicates whether the verification check box was checked by the user.
		/// </summary>
		public static bool VerificationChecked = false;

		/// <summary>
		/// Indicates the radio button index selected by the user.
		/// </summary>
		public static int RadioButtonIndex = -1;

		/// <summary>
		/// Indicates the command button index selected by the user.
		/// </summary>
		public static int CommandButtonIndex = -1;

		/// <summary>
		/// Width of the fallback dialog.
		/// </summary>
		public static int DialogWidth = 450;

		/// <summary>
		/// Determines whether to always use the fallback form instead of the native Task Dialog.
		/// </summary>
		public static bool ForceLegacyDialog = false;

		public static bool ShowHeaderIcon = true;

		public static bool AllowEscapeCancel = true;

		/// <summary>
		/// Occurs before showing the dialog.
		/// </summary>
		public static EventHandler BeforeShow = null;

		/// <summary>
		/// Occurs after showing the dialog.
		/// </summary>
		public static EventHandler AfterShow = null;

		#endregion Fields

		#region Methods

		/// <summary>
		/// To create and show the Task Dialog (full parameters).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="checkText">Indicates the check box text.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <param name="commandButtons">Indicates the command button(s).</param>
		/// <param name="common">Indicates the common button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <param name="defaultIndex">Indicates the index of default button.</param>
		/// <returns>Dialog result value.</returns>
		public static DialogResult ShowTaskDialog(IWin32Window owner, string title, string instruction, string text, string info, string footer, string checkText, string radioButtons, string commandButtons, DialogButtons common, MessageButtons icon, MessageButtons footerIcon, int defaultIndex)
		{
			if (BeforeShow != null) BeforeShow(null, EventArgs.Empty);

			DialogResult DR;

			if (TaskDialog.IsAvailableOnThisOS && !ForceLegacyDialog)
			{
				// Generate an instance of Task Dialog class.
				TaskDialog tdTaskDialog = new TaskDialog();

				// Fill the infomation.
				tdTaskDialog.WindowTitle = title;
				tdTaskDialog.MainInstruction = instruction;
				tdTaskDialog.Content = text;
				tdTaskDialog.ExpandedInformation = info;
				tdTaskDialog.Footer = footer;

				if (radioButtons != string.Empty)
				{
					List<TaskDialogButton> tdrBtns = new List<TaskDialogButton>();
					string[] vars = radioButtons.Split('|');

					for (int i = 0; i < vars.Length; i++)
					{
						try
						{
							TaskDialogButton tdrButton = new TaskDialogButton();
							tdrButton.ButtonId = 1000 + i;
							tdrButton.ButtonText = vars[i];

							tdrBtns.Add(tdrButton);
						}
						catch (FormatException)
						{
							// Do nothing.
						}
					}

					// Fill the radio button as well.
					tdTaskDialog.RadioButtons = tdrBtns.ToArray();
					// Disable the radio button if the index is -1.
					tdTaskDialog.NoDefaultRadioButton = (defaultIndex == -1);

					if (defaultIndex >= 0)
					{
						// Use the selected index as the default radio button.
						tdTaskDialog.DefaultRadioButton = defaultIndex;
					}
				}

				if (commandButtons != string.Empty)
				{
					List<TaskDialogButton> tdrBtns = new List<TaskDialogButton>();
					string[] vars = commandButtons.Split('|');

					for (int i = 0; i < vars.Length; i++)
					{
						try
						{
							TaskDialogButton tdrButton = new TaskDialogButton();
							tdrButton.ButtonId = 2000 + i;
							tdrButton.ButtonText = vars[i];

							tdrBtns.Add(tdrButton);
						}
						catch (FormatException)
						{
							// Do nothing.
						}
					}

					// Fill the command button as well.
					tdTaskDialog.Buttons = tdrBtns.ToArray();

					if (defaultIndex >= 0)
					{
						// Use the selected index as the default command button.
						tdTaskDialog.DefaultButton = defaultIndex;
					}
				}

				// Because user can specify anything from the enumeration parameters, we need to use switch here.
				switch (common)
				{
					case DialogButtons.YesNo:
						tdTaskDialog.CommonButtons = CommonButtonFlags.Yes | CommonButtonFlags.No;
						break;
					case DialogButtons.YesNoCancel:
						tdTaskDialog.CommonButtons = CommonButtonFlags.Yes | CommonButtonFlags.No | CommonButtonFlags.Cancel;
						break;
					case DialogButtons.OKCancel:
						tdTaskDialog.CommonButtons = CommonButtonFlags.OK | CommonButtonFlags.Cancel;
						break;
					case DialogButtons.OK:
						tdTaskDialog.CommonButtons = CommonButtonFlags.OK;
						break;
					case DialogButtons.Close:
						tdTaskDialog.CommonButtons = CommonButtonFlags.Close;
						break;
					case DialogButtons.Cancel:
						tdTaskDialog.CommonButtons = CommonButtonFlags.Cancel;
						break;
					default:
						// No common button otherwise.
						tdTaskDialog.CommonButtons = CommonButtonFlags.None;
						break;
				}

				// Fill the icons.
				switch (icon)
				{
					case MessageButtons.None:
					case MessageButtons.Information:
						tdTaskDialog.MainIcon = IconSet.Information;
						break;
					case MessageButtons.Warning:
						tdTaskDialog.MainIcon = IconSet.Warning;
						break;
					case MessageButtons.Error:
						tdTaskDialog.MainIcon = IconSet.Error;
						break;
					default:
						// Do nothing.
						break;
				}

				switch (footerIcon)
				{
					case MessageButtons.None:
					case MessageButtons.Information:
						tdTaskDialog.FooterIcon = IconSet.Information;
						break;
					case MessageButtons.Warning:
						tdTaskDialog.FooterIcon = IconSet.Warning;
						break;
					case MessageButtons.Error:
						tdTaskDialog.FooterIcon = IconSet.Error;
						break;
					default:
						// Do nothing.
						break;
				}

				// Disable unused features.
				tdTaskDialog.EnableHyperlinks = false;
				tdTaskDialog.ShowProgressBar = false;

				// Prevent the dialog from cancelling if the Cancel button is not present.
				tdTaskDialog.AllowDialogCancellation = (common == DialogButtons.Cancel || common == DialogButtons.Close || common == DialogButtons.OKCancel || common == DialogButtons.YesNoCancel);

				tdTaskDialog.CallbackTimer = false;
				tdTaskDialog.ExpandedByDefault = false;
				tdTaskDialog.ExpandFooterArea = false;
				tdTaskDialog.PositionRelativeToWindow = true;
				tdTaskDialog.RightToLeftLayout = false;
				tdTaskDialog.NoDefaultRadioButton = (radioButtons != string.Empty && defaultIndex == -1);
				tdTaskDialog.CanBeMinimized = false;
				tdTaskDialog.ShowMarqueeProgressBar = false;
				tdTaskDialog.UseCommandLinks = (commandButtons != string.Empty);
				tdTaskDialog.UseCommandLinksNoIcon = false;

				// Common button settings.
				tdTaskDialog.VerificationText = checkText;
				tdTaskDialog.VerificationFlagChecked = false;

				tdTaskDialog.ExpandedControlText = string.Empty;
				tdTaskDialog.CollapsedControlText = string.Empty;
				tdTaskDialog.Callback = null;

				// Show the dialog.
				DR = (DialogResult)tdTaskDialog.Show(tdTaskDialog.CanBeMinimized ? null : owner, out VerificationChecked, out RadioButtonIndex);

				// If user selects a command button, the index would be [2000 + index], so we need to get it.
				if ((int)DR >= 2000)
				{
					CommandButtonIndex = (int)DR - 2000;
					DR = DialogResult.OK;
				}

				// If user selects a radio button, the index would be [1000 + index], so we need to get it.
				if (RadioButtonIndex >= 1000)
				{
					RadioButtonIndex = RadioButtonIndex - 1000;
				}
			}
			else
			{
				using (FileBrowser.MessageDialog CustomTaskDialog = new FileBrowser.MessageDialog())
				{
					CustomTaskDialog.Title = title;
					CustomTaskDialog.MainInstruction = instruction;
					CustomTaskDialog.Content = text;
					CustomTaskDialog.ExpandedInfo = info;
					CustomTaskDialog.Footer = footer;
					CustomTaskDialog.RadioButtons = radioButtons;
					CustomTaskDialog.CommandButtons = commandButtons;
					CustomTaskDialog.Buttons = common;
					CustomTaskDialog.MainIcon = icon;
					CustomTaskDialog.FooterIcon = footerIcon;
					CustomTaskDialog.VerificationText = checkText;
					CustomTaskDialog.Width = DialogWidth;
					CustomTaskDialog.DefaultButtonIndex = defaultIndex;
					CustomTaskDialog.FrmDialog_Load();

					DR = CustomTaskDialog.ShowDialog(owner);

					RadioButtonIndex = CustomTaskDialog.RadioButtonIndex;
					CommandButtonIndex = CustomTaskDialog.CommandButtonClickedIndex;
					VerificationChecked = CustomTaskDialog.VerificationCheckBoxChecked;
				}
			}

			if (AfterShow != null) AfterShow(null, EventArgs.Empty);

			return DR;
		}

		/// <summary>
		/// To create and show the Task Dialog (full parameters. It takes IWin32Window object as the owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="checkText">Indicates the check box text.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <param name="commandButtons">Indicates the command button(s).</param>
		/// <param name="common">Indicates the common button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <returns>Dialog result value.</returns>
		public static DialogResult ShowTaskDialog(IWin32Window owner, string title, string instruction, string text, string info, string footer, string checkText, string radioButtons, string commandButtons, DialogButtons common, MessageButtons icon, MessageButtons footerIcon)
		{
			return ShowTaskDialog(owner, title, instruction, text, info, footer, checkText, radioButtons, commandButtons, common, icon, footerIcon, 0);
		}

		/// <summary>
		/// To create and show the Task Dialog (full parameters, without an owner).
		/// </summary>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="checkText">Indicates the check box text.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <param name="commandButtons">Indicates the command button(s).</param>
		/// <param name="common">Indicates the common button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <returns>Dialog result value.</returns>
		public static DialogResult ShowTaskDialog(string title, string instruction, string text, string info, string footer, string checkText, string radioButtons, string commandButtons, DialogButtons common, MessageButtons icon, MessageButtons footerIcon)
		{
			return ShowTaskDialog(null, title, instruction, text, info, footer, checkText, radioButtons, commandButtons, common, icon, footerIcon, 0);
		}

		/// <summary>
		/// To create and show the Task Dialog (simplified version #1 - takes IWin32Window as the dialog owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="checkText">Indicates the check box text.</param>
		/// <param name="common">Indicates the common button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <returns>Dialog result value.</returns>
		public static DialogResult ShowSimpleDialog(IWin32Window owner, string title, string instruction, string text, string info, string footer, string checkText, DialogButtons common, MessageButtons icon, MessageButtons footerIcon)
		{
			return ShowTaskDialog(owner, title, instruction, text, info, footer, checkText, string.Empty, string.Empty, common, icon, footerIcon);
		}

		/// <summary>
		/// To create and show the Task Dialog (simplified version #2 - without an owner).
		/// </summary>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="checkText">Indicates the check box text.</param>
		/// <param name="common">Indicates the common button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <returns>Dialog result value.</returns>
		public static DialogResult ShowSimpleDialog(string title, string instruction, string text, string info, string footer, string checkText, DialogButtons common, MessageButtons icon, MessageButtons footerIcon)
		{
			return ShowTaskDialog(null, title, instruction, text, info, footer, checkText, string.Empty, string.Empty, common, icon, footerIcon);
		}

		/// <summary>
		/// To create and show the Task Dialog (simplified version #3 - takes IWin32Window as the dialog owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="common">Indicates the common button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <returns>Dialog result value.</returns>
		public static DialogResult ShowSimpleDialog(IWin32Window owner, string title, string instruction, string text, DialogButtons common, MessageButtons icon)
		{
			return ShowSimpleDialog(owner, title, instruction, text, string.Empty, string.Empty, string.Empty, common, icon, MessageButtons.None);
		}

		/// <summary>
		/// To create and show the Task Dialog (simplified version #4 - without an owner).
		/// </summary>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="common">Indicates the common button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <returns>Dialog result value.</returns>
		public static DialogResult ShowSimpleDialog(string title, string instruction, string text, DialogButtons common, MessageButtons icon)
		{
			return ShowSimpleDialog(null, title, instruction, text, string.Empty, string.Empty, string.Empty, common, icon, MessageButtons.None);
		}

		/// <summary>
		/// To create and show the input prompt with radio buttons (takes IWin32Window as the dialog owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="checkText">Indicates the check box text.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <param name="defaultIndex">Indicates the index of default button.</param>
		/// <returns>Index of the selected radio button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowIndexedDialog(IWin32Window owner, string title, string instruction, string text, string info, string footer, string checkText, string radioButtons, MessageButtons icon, MessageButtons footerIcon, int defaultIndex)
		{
			DialogResult DR = ShowTaskDialog(owner, title, instruction, text, info, footer, checkText, radioButtons, string.Empty, DialogButtons.OKCancel, icon, footerIcon, defaultIndex);

			switch (DR)
			{
				case DialogResult.OK: // If user clicks on OK button...
					return RadioButtonIndex;
				default:
					return -1; // ...otherwise (Cancel).
			}
		}

		/// <summary>
		/// To create and show the input prompt with radio buttons (without an owner).
		/// </summary>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="checkText">Indicates the check box text.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <param name="defaultIndex">Indicates the index of default button.</param>
		/// <returns>Index of the selected radio button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowIndexedDialog(string title, string instruction, string text, string info, string footer, string checkText, string radioButtons, MessageButtons icon, MessageButtons footerIcon, int defaultIndex)
		{
			DialogResult DR = ShowTaskDialog(null, title, instruction, text, info, footer, checkText, radioButtons, string.Empty, DialogButtons.OKCancel, icon, footerIcon, defaultIndex);

			switch (DR)
			{
				case DialogResult.OK: // If user clicks on OK button...
					return RadioButtonIndex;
				default:
					return -1; // ...otherwise (Cancel).
			}
		}

		/// <summary>
		/// To create and show the input prompt with radio buttons (first one selected, takes IWin32Window as the dialog owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="checkText">Indicates the check box text.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <returns>Index of the selected radio button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowIndexedDialog(IWin32Window owner, string title, string instruction, string text, string info, string footer, string checkText, string radioButtons, MessageButtons icon, MessageButtons footerIcon)
		{
			return ShowIndexedDialog(owner, title, instruction, text, info, footer, checkText, radioButtons, icon, footerIcon, 0);
		}

		/// <summary>
		/// To create and show the input prompt with radio buttons (takes IWin32Window as the dialog owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <param name="defaultIndex">Indicates the index of default button.</param>
		/// <returns>Index of the selected radio button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowIndexedDialog(IWin32Window owner, string title, string instruction, string text, string radioButtons, int defaultIndex)
		{
			return ShowIndexedDialog(owner, title, instruction, text, string.Empty, string.Empty, string.Empty, radioButtons, MessageButtons.Information, MessageButtons.None, defaultIndex);
		}

		/// <summary>
		/// To create and show the input prompt with radio buttons (first one selected, takes IWin32Window as the dialog owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <returns>Index of the selected radio button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowIndexedDialog(IWin32Window owner, string title, string instruction, string text, string radioButtons)
		{
			return ShowIndexedDialog(owner, title, instruction, text, string.Empty, string.Empty, string.Empty, radioButtons, MessageButtons.Information, MessageButtons.None, 0);
		}

		/// <summary>
		/// To create and show the input prompt with radio buttons (first one selected, without an owner).
		/// </summary>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="radioButtons">Indicates the radio button(s).</param>
		/// <returns>Index of the selected radio button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowIndexedDialog(string title, string instruction, string text, string radioButtons)
		{
			return ShowIndexedDialog(null, title, instruction, text, string.Empty, string.Empty, string.Empty, radioButtons, MessageButtons.Information, MessageButtons.None, 0);
		}

		/// <summary>
		/// To show a choice of command buttons (takes IWin32Window as the dialog owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="check">Indicates the check box text.</param>
		/// <param name="commands">Indicates the command button(s).</param>
		/// <param name="isCancelShown">Indicates a value whether the Cancel button will be present in the dialog or not.</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <returns>Index of the clicked command button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowCommandChoice(IWin32Window owner, string title, string instruction, string text, string info, string footer, string check, string commands, bool isCancelShown, MessageButtons icon, MessageButtons footerIcon)
		{
			DialogButtons buttonSet = isCancelShown ? DialogButtons.Cancel : DialogButtons.None;

			DialogResult DR = ShowTaskDialog(owner, title, instruction, text, info, footer, check, string.Empty, commands, buttonSet, icon, footerIcon);

			switch (DR)
			{
				case DialogResult.OK: // User clicks a command button.
					return CommandButtonIndex;
				default:
					return -1; // If user cancels the dialog.
			}
		}

		/// <summary>
		/// To show a choice of command buttons (without an owner).
		/// </summary>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="info">Indicates the information displayed below the Content button control and collapsed by default.</param>
		/// <param name="footer">Indicates the footer area.</param>
		/// <param name="check">Indicates the check box text.</param>
		/// <param name="commands">Indicates the command button(s).</param>
		/// <param name="isCancelShown">Indicates a value whether the Cancel button will be present in the dialog or not.</param>
		/// <param name="icon">Indicates the main icon.</param>
		/// <param name="footerIcon">Indicates the footer icon.</param>
		/// <returns>Index of the clicked command button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowCommandChoice(string title, string instruction, string text, string info, string footer, string check, string commands, bool isCancelShown, MessageButtons icon, MessageButtons footerIcon)
		{
			DialogButtons buttonSet = isCancelShown ? DialogButtons.Cancel : DialogButtons.None;

			DialogResult DR = ShowTaskDialog(null, title, instruction, text, info, footer, check, string.Empty, commands, buttonSet, icon, footerIcon);

			switch (DR)
			{
				case DialogResult.OK: // User clicks a command button.
					return CommandButtonIndex;
				default:
					return -1; // If user cancels the dialog.
			}
		}

		/// <summary>
		/// To show a choice of command buttons (simplified, takes IWin32Window as the dialog owner).
		/// </summary>
		/// <param name="owner">Indicates the window which owns the Task Dialog (use this if working with a form).</param>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="commands">Indicates the command button(s).</param>
		/// <param name="isCancelShown">Indicates a value whether the Cancel button will be present in the dialog or not.</param>
		/// <returns>Index of the clicked command button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowCommandChoice(IWin32Window owner, string title, string instruction, string text, string commands, bool isCancelShown)
		{
			return ShowCommandChoice(owner, title, instruction, text, string.Empty, string.Empty, string.Empty, commands, isCancelShown, MessageButtons.Information, MessageButtons.None);
		}

		/// <summary>
		/// To show a choice of command buttons (simplified, without an owner).
		/// </summary>
		/// <param name="title">Indicates the title of Task Dialog (window's title bar).</param>
		/// <param name="instruction">Indicates the main instruction of Task Dialog.</param>
		/// <param name="text">Indicates the content that is displayed in a smaller font.</param>
		/// <param name="commands">Indicates the command button(s).</param>
		/// <param name="isCancelShown">Indicates a value whether the Cancel button will be present in the dialog or not.</param>
		/// <returns>Index of the clicked command button. Otherwise, -1 if the dialog is cancelled.</returns>
		public static int ShowCommandChoice(string title, string instruction, string text, string commands, bool isCancelShown)
		{
			return ShowCommandChoice(null, title, instruction, text, string.Empty, string.Empty, string.Empty, commands, isCancelShown, MessageButtons.Information, MessageButtons.None);
		}

		#endregion Methods
	}
}
