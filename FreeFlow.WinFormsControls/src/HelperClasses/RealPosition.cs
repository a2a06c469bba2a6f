/*
 * Saves and restores the bounds of registered controls in the current user's registry. Setting
 * Parent to a form wires its Load event to restoring and its FormClosed event to saving. Both do
 * nothing while RegistryPath is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace FreeFlow.WinFormsControls.HelperClasses
{
	/// <summary>
	/// Keeps the bounds of chosen controls under HKEY_CURRENT_USER\RegistryPath, one subkey per
	/// control name. When Parent is a form, its controls are restored on Load and saved on close;
	/// otherwise the owner calls RestoreControlLocations and SaveControlLocations itself.
	/// </summary>
	public class RealPosition : Component
	{
		private Control parent;
		private string registryPath;
		private List<Control> controls = new List<Control>();

		public RealPosition(IContainer container)
		{
			// Adding itself to the container ties this component's lifetime to that container.
			container.Add(this);
		}

		public Control Parent
		{
			get { return parent; }
			set
			{
				// Handlers are detached from the previous form first. Switching Parent therefore
				// leaves no old form saving or restoring, and setting the same form again does not
				// subscribe it twice.
				Form form = parent as Form;
				if (form != null)
				{
					form.Load -= new EventHandler(form_Load);
					form.FormClosed -= new FormClosedEventHandler(form_FormClosed);
				}
				parent = value;
				form = parent as Form;
				if (form != null)
				{
					form.Load += new EventHandler(form_Load);
					form.FormClosed += new FormClosedEventHandler(form_FormClosed);
				}
			}
		}

		public string RegistryPath
		{
			get { return registryPath; }
			set { registryPath = value; }
		}

		public void SetRestoreLocation(Control control, bool restore)
		{
			// Removing first keeps each control listed at most once; passing false just
			// unregisters it.
			controls.Remove(control);
			if (restore)
				controls.Add(control);
		}

		public void SaveControlLocations()
		{
			if (string.IsNullOrEmpty(registryPath))
				return;
			foreach (Control control in controls)
			{
				// A minimized or maximized form keeps the bounds saved while it was normal.
				Form form = control as Form;
				if (form != null && form.WindowState != FormWindowState.Normal)
					continue;
				// Controls with the same Name share one subkey.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath + "\\" + control.Name))
				{
					key.SetValue("Left", control.Left);
					key.SetValue("Top", control.Top);
					key.SetValue("Width", control.Width);
					key.SetValue("Height", control.Height);
				}
			}
		}

		public void RestoreControlLocations()
		{
			if (string.IsNullOrEmpty(registryPath))
				return;
			foreach (Control control in controls)
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath + "\\" + control.Name))
				{
					if (key == null)
						continue;
					// A value missing from the key falls back to the control's current bound. The
					// casts expect the integers that SaveControlLocations writes.
					Rectangle bounds = new Rectangle(
						(int)key.GetValue("Left", control.Left), (int)key.GetValue("Top", control.Top),
						(int)key.GetValue("Width", control.Width), (int)key.GetValue("Height", control.Height));
					// The form is switched to a manual start position so that its start position
					// setting does not replace the restored location.
					if (control is Form)
						((Form)control).StartPosition = FormStartPosition.Manual;
					control.Bounds = bounds;
				}
			}
		}

		private void form_Load(object sender, EventArgs e)
		{
			RestoreControlLocations();
		}

		private void form_FormClosed(object sender, FormClosedEventArgs e)
		{
			SaveControlLocations();
		}
	}
}
