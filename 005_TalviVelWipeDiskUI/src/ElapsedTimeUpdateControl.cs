using System;
using System.Drawing;
using System.Windows.Forms;
using TalviVel.Windows.Forms;

namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// Shows the time elapsed since Start and the time remaining, estimated from how far
	/// CurrentValue has moved from MinimumValue towards MaximumValue in that time. A timer
	/// refreshes the elapsed time once a second while the owner pumps messages.
	/// </summary>
	public class ElapsedTimeUpdateControl : System.Windows.Forms.UserControl
	{
		private TalviVel.Windows.Forms.AntiAliasLabel ElapsedLabel;
		private TalviVel.Windows.Forms.AntiAliasLabel RemainingLabel;
		private System.Windows.Forms.Timer RefreshTimer;
		private System.ComponentModel.IContainer components = null;
		private long m_MinimumValue = 0;
		private long m_MaximumValue = 0;
		private long m_CurrentValue = 0;
		private DateTime m_StartTime = DateTime.Now;
		private DateTime m_StopTime = DateTime.Now;
		private bool m_Running = false;

		public ElapsedTimeUpdateControl()
		{
			InitializeComponent();
			ShowTimes();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ElapsedLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.RemainingLabel = new TalviVel.Windows.Forms.AntiAliasLabel();
			this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// ElapsedLabel
			// 
			this.ElapsedLabel.AntiAlias = true;
			this.ElapsedLabel.AutoSize = true;
			this.ElapsedLabel.Location = new System.Drawing.Point(40, 4);
			this.ElapsedLabel.Name = "ElapsedLabel";
			this.ElapsedLabel.TabIndex = 0;
			// 
			// RemainingLabel
			// 
			this.RemainingLabel.AntiAlias = true;
			this.RemainingLabel.AutoSize = true;
			this.RemainingLabel.Location = new System.Drawing.Point(40, 22);
			this.RemainingLabel.Name = "RemainingLabel";
			this.RemainingLabel.TabIndex = 1;
			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Interval = 1000;
			this.RefreshTimer.Tick += new EventHandler(HandleTimerTick);
			// 
			// ElapsedTimeUpdateControl
			// 
			this.Controls.Add(this.RemainingLabel);
			this.Controls.Add(this.ElapsedLabel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ElapsedTimeUpdateControl";
			this.Size = new System.Drawing.Size(402, 45);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Properties
		public long MinimumValue
		{
			get
			{
				return m_MinimumValue;
			}
			set
			{
				m_MinimumValue = value;
				ShowTimes();
			}
		}

		public long MaximumValue
		{
			get
			{
				return m_MaximumValue;
			}
			set
			{
				m_MaximumValue = value;
				ShowTimes();
			}
		}

		public long CurrentValue
		{
			get
			{
				return m_CurrentValue;
			}
			set
			{
				m_CurrentValue = value;
				ShowTimes();
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Starts timing from now.
		/// </summary>
		public void Start()
		{
			m_StartTime = DateTime.Now;
			m_Running = true;
			this.RefreshTimer.Start();
			ShowTimes();
		}

		/// <summary>
		/// Stops timing; the times shown stay those at the moment of stopping.
		/// </summary>
		public void Stop()
		{
			this.RefreshTimer.Stop();
			m_StopTime = DateTime.Now;
			m_Running = false;
			ShowTimes();
		}
		#endregion

		private void HandleTimerTick(object sender, EventArgs e)
		{
			ShowTimes();
		}

		/// <summary>
		/// Remaining = elapsed * (max - current) / (current - min). With no range, or no progress
		/// yet, there is nothing to estimate and the remaining line stays empty.
		/// </summary>
		private void ShowTimes()
		{
			TimeSpan elapsed = (m_Running ? DateTime.Now : m_StopTime) - m_StartTime;
			long done = m_CurrentValue - m_MinimumValue;
			long left = m_MaximumValue - m_CurrentValue;

			this.ElapsedLabel.Text = "Time Elapsed: " + FormatTime(elapsed);
			if(m_MaximumValue > m_MinimumValue && done > 0)
			{
				this.RemainingLabel.Text = "Time Remaining: " + FormatTime(TimeSpan.FromTicks((long)(elapsed.Ticks * ((double)Math.Max(0L, left) / done))));
			}
			else
			{
				this.RemainingLabel.Text = string.Empty;
			}
		}

		private static string FormatTime(TimeSpan time)
		{
			return ((int)time.TotalHours).ToString("00") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
		}
	}
}
