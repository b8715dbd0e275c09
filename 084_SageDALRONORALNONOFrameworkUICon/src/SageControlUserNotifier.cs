using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Tells the user that a control refused input: plays a sound and/or flashes the control's
	/// background a number of times, then puts the colour back. Subclasses change how the colour
	/// of other kinds of objects (grid cells) is read and set.
	/// </summary>
	public class SageControlUserNotifier : ISageControlUserNotifier
	{
		private readonly Color m_flashBackgroundColor;
		private readonly int m_numberOfFlashes;
		private readonly int m_flashMilliSeconds;
		private readonly SystemSound m_sound;
		private readonly Dictionary<object, Color> m_originalColors = new Dictionary<object, Color>();

		public SageControlUserNotifier(Color flashBackgroundColor, int numberOfFlashes, int flashMilliSeconds, SystemSound audiableSound)
		{
			m_flashBackgroundColor = flashBackgroundColor;
			m_numberOfFlashes = numberOfFlashes;
			m_flashMilliSeconds = flashMilliSeconds;
			m_sound = audiableSound;
		}

		public virtual void Notify(object control, bool useAudio, bool useVisual)
		{
			if (useAudio && m_sound != null)
				m_sound.Play();
			if (!useVisual || control == null || m_numberOfFlashes <= 0 || m_originalColors.ContainsKey(control))
				return;

			m_originalColors[control] = GetBackColor(control);
			int toggles = 0;
			Timer timer = new Timer();
			timer.Interval = Math.Max(1, m_flashMilliSeconds);
			timer.Tick += delegate
			{
				toggles++;
				if (toggles >= m_numberOfFlashes * 2)
				{
					timer.Stop();
					timer.Dispose();
					ResetBackColor(control);
					m_originalColors.Remove(control);
				}
				else
				{
					SetBackColor(control, (toggles % 2 == 1) ? m_originalColors[control] : m_flashBackgroundColor);
				}
			};
			SetBackColor(control, m_flashBackgroundColor);
			timer.Start();
		}

		protected virtual Color GetBackColor(object control)
		{
			Control c = control as Control;
			return (c == null) ? Color.Empty : c.BackColor;
		}

		protected virtual void SetBackColor(object control, Color value)
		{
			Control c = control as Control;
			if (c != null && !c.IsDisposed)
				c.BackColor = value;
		}

		protected virtual void ResetBackColor(object control)
		{
			Color original;
			if (m_originalColors.TryGetValue(control, out original))
				SetBackColor(control, original);
		}

		/// <summary>
		/// Whether the form around the control validates on focus change: the first container
		/// whose AutoValidate is not Inherit decides; none means enabled.
		/// </summary>
		public static bool IsValidationEnabled(Control control)
		{
			for (Control c = (control == null) ? null : control.Parent; c != null; c = c.Parent)
			{
				ContainerControl cc = c as ContainerControl;
				if (cc != null && cc.AutoValidate != AutoValidate.Inherit)
					return cc.AutoValidate != AutoValidate.Disable;
			}
			return true;
		}
	}

	/// <summary>The notifier every control uses; the application may put its own in place.</summary>
	public static class SageControlUserNotificationManager
	{
		private static ISageControlUserNotifier ms_instance =
			new SageControlUserNotifier(SystemColors.Highlight, 3, 300, SystemSounds.Beep);

		public static ISageControlUserNotifier Instance
		{
			get { return ms_instance; }
			set { ms_instance = value; }
		}
	}
}
