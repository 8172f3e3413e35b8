/*
 * Window that shows an update's progress: the database being updated, the text of the current
 * operation and a continuous progress bar. Callers drive it through four setter methods, each of
 * which writes straight into one control, so the calls must run on the thread that owns the form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jalberia.Hippocrates.LiveUpdate
{
	public class ProgressForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlLeft;
		private System.Windows.Forms.Panel pnlProgres;
		private System.Windows.Forms.ProgressBar prbStatus;
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.RichTextBox rtxtCurrentSQL;
		private System.Windows.Forms.Label lblCurrentSQL;
		private System.Windows.Forms.Label lblConnectionString;
		private System.Windows.Forms.TextBox txtConnectionString;
		private System.Windows.Forms.PictureBox pbUpdate;

		public ProgressForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// ProgressBar rejects a Value outside Minimum (0 by default) to Maximum with an
		/// ArgumentOutOfRangeException, so call SetMaxProgress first. With a maximum of 10, a value
		/// of 10 fills the bar.
		/// </summary>
		public void ChangeProgress(int aValue)
		{
			this.prbStatus.Value=aValue;
		}

		public void SetMaxProgress(int aValue)
		{
			this.prbStatus.Maximum=aValue;
		}

		public void ChangeCurrentSQL(string aCurrentSQL)
		{
			this.rtxtCurrentSQL.Text=aCurrentSQL;
		}

		public void SetConnection(string aConnection)
		{
			this.txtConnectionString.Text=aConnection;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pbUpdate = new System.Windows.Forms.PictureBox();
            this.pnlProgres = new System.Windows.Forms.Panel();
            this.lblConnectionString = new System.Windows.Forms.Label();
            this.txtConnectionString = new System.Windows.Forms.TextBox();
            this.lblCurrentSQL = new System.Windows.Forms.Label();
            this.rtxtCurrentSQL = new System.Windows.Forms.RichTextBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.prbStatus = new System.Windows.Forms.ProgressBar();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUpdate)).BeginInit();
            this.pnlProgres.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLeft
            // 
            this.pnlLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLeft.Controls.Add(this.pbUpdate);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(178, 285);
            this.pnlLeft.TabIndex = 2;
            // 
            // pbUpdate
            // 
            this.pbUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbUpdate.BackgroundImage")));
            this.pbUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbUpdate.Location = new System.Drawing.Point(0, 0);
            this.pbUpdate.Name = "pbUpdate";
            this.pbUpdate.Size = new System.Drawing.Size(176, 283);
            this.pbUpdate.TabIndex = 0;
            this.pbUpdate.TabStop = false;
            // 
            // pnlProgres
            // 
            this.pnlProgres.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProgres.Controls.Add(this.lblConnectionString);
            this.pnlProgres.Controls.Add(this.txtConnectionString);
            this.pnlProgres.Controls.Add(this.lblCurrentSQL);
            this.pnlProgres.Controls.Add(this.rtxtCurrentSQL);
            this.pnlProgres.Controls.Add(this.lblProgress);
            this.pnlProgres.Controls.Add(this.prbStatus);
            this.pnlProgres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProgres.Location = new System.Drawing.Point(178, 0);
            this.pnlProgres.Name = "pnlProgres";
            this.pnlProgres.Size = new System.Drawing.Size(661, 285);
            this.pnlProgres.TabIndex = 3;
            // 
            // lblConnectionString
            // 
            this.lblConnectionString.AutoSize = true;
            this.lblConnectionString.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblConnectionString.Location = new System.Drawing.Point(1, 53);
            this.lblConnectionString.Name = "lblConnectionString";
            this.lblConnectionString.Size = new System.Drawing.Size(160, 13);
            this.lblConnectionString.TabIndex = 6;
            this.lblConnectionString.Text = "База, която се обновява:";
            // 
            // txtConnectionString
            // 
            this.txtConnectionString.BackColor = System.Drawing.SystemColors.Control;
            this.txtConnectionString.Location = new System.Drawing.Point(199, 52);
            this.txtConnectionString.Name = "txtConnectionString";
            this.txtConnectionString.Size = new System.Drawing.Size(437, 20);
            this.txtConnectionString.TabIndex = 5;
            // 
            // lblCurrentSQL
            // 
            this.lblCurrentSQL.AutoSize = true;
            this.lblCurrentSQL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCurrentSQL.Location = new System.Drawing.Point(1, 100);
            this.lblCurrentSQL.Name = "lblCurrentSQL";
            this.lblCurrentSQL.Size = new System.Drawing.Size(198, 13);
            this.lblCurrentSQL.TabIndex = 4;
            this.lblCurrentSQL.Text = "Текущо изпълнявана операция:";
            // 
            // rtxtCurrentSQL
            // 
            this.rtxtCurrentSQL.BackColor = System.Drawing.SystemColors.Control;
            this.rtxtCurrentSQL.Location = new System.Drawing.Point(199, 100);
            this.rtxtCurrentSQL.Name = "rtxtCurrentSQL";
            this.rtxtCurrentSQL.ReadOnly = true;
            this.rtxtCurrentSQL.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtxtCurrentSQL.Size = new System.Drawing.Size(437, 123);
            this.rtxtCurrentSQL.TabIndex = 3;
            this.rtxtCurrentSQL.Text = "";
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblProgress.Location = new System.Drawing.Point(1, 253);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(175, 13);
            this.lblProgress.TabIndex = 2;
            this.lblProgress.Text = "Напредък на обновяването:";
            // 
            // prbStatus
            // 
            this.prbStatus.Location = new System.Drawing.Point(199, 251);
            this.prbStatus.Name = "prbStatus";
            this.prbStatus.Size = new System.Drawing.Size(437, 23);
            this.prbStatus.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prbStatus.TabIndex = 1;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(839, 285);
            this.Controls.Add(this.pnlProgres);
            this.Controls.Add(this.pnlLeft);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Обновяване на базата данни";
            this.pnlLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbUpdate)).EndInit();
            this.pnlProgres.ResumeLayout(false);
            this.pnlProgres.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
