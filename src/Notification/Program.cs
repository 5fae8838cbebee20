/*
 * Shows one tray balloon notification built from four command-line arguments and, when the balloon
 * is clicked, opens Explorer with the given path selected. Main fills the static NotifyIcon and
 * then runs a message loop with no form. The loop lasts until either balloon handler calls
 * ExitApplication, so clicking or closing the balloon ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Notify
{
	static class Program
	{
		/// <summary>
		/// Path handed to Explorer on click; empty after bad arguments, so a click then only exits.
		/// </summary>
		private static string _Command;
		private static NotifyIcon _NotifyIcon;

		[STAThread]
		private static void Main(string[] args)
		{
			// Exit if the app isn't running in User Interactive mode...
			if (!Environment.UserInteractive && (Type.GetType("Mono.Runtime") == null || string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))))
				return;

			// Make sure we aren't already running...
			if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Length > 1)
				return;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			string title, message, icon;

			// Any count other than four shows an error balloon.
			if (args.Length != 4)
			{
				title = "Notify";
				message = "Invalid arguments";
				icon = "error";
				_Command = "";
			}
			else
			{
				title = args[0];
				message = args[1];
				icon = args[2];
				_Command = args[3];
			}

			ToolTipIcon toolTipIcon;

			// Matching is case-insensitive, and unknown names fall back to Info.
			switch (icon.ToLower())
			{
				case "info":
					toolTipIcon = ToolTipIcon.Info;
					break;
				case "error":
					toolTipIcon = ToolTipIcon.Error;
					break;
				case "warning":
					toolTipIcon = ToolTipIcon.Warning;
					break;
				default:
					toolTipIcon = ToolTipIcon.Info;
					break;
			}

			// Turns the two-character text \n, as typed in a shell, into a real line break.
			message = message.Replace("\\n", System.Environment.NewLine);

			_NotifyIcon = new NotifyIcon();
			_NotifyIcon.BalloonTipIcon = toolTipIcon;
			_NotifyIcon.BalloonTipText = message;
			_NotifyIcon.BalloonTipTitle = title;
			_NotifyIcon.BalloonTipClicked += Balloon_Click;
			_NotifyIcon.BalloonTipClosed += Balloon_Closed;
			_NotifyIcon.Icon = Properties.Resources.program;
			_NotifyIcon.Visible = true;
			_NotifyIcon.ShowBalloonTip(0);
			Application.Run();
		}

		private static void Balloon_Closed(Object sender, EventArgs e)
		{
			ExitApplication();
		}

		private static void Balloon_Click(Object sender, EventArgs e)
		{
			try
			{
				if (!string.IsNullOrEmpty(_Command))
				{
					Process process = new Process();
					// For example, C:\a.txt becomes /select,"C:\a.txt", so Explorer opens the
					// folder with that file highlighted.
					process.StartInfo.Arguments = "/select,\"" + _Command + "\"";
					process.StartInfo.FileName = "explorer.exe";
					process.Start();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error running the command:\n\n" + _Command + "\n\nError: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			ExitApplication();
		}

		private static void ExitApplication()
		{
			// Hides the icon so it leaves the tray before the loop stops.
			if (_NotifyIcon != null)
				_NotifyIcon.Visible = false;

			Application.Exit();
		}
	}
}
