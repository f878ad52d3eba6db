/*
 * A fixed-size evaluation dialog with two images, a message label, an agreement notice and three
 * buttons. One button closes the dialog, one tries to open a purchase web page and then closes,
 * and one ends the whole application. MessageLabel and eulaLabel are internal, so other code in
 * the assembly can reach them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	internal class EvaluationNagScreen : NForm
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private Nevron.UI.WinForm.Controls.NButton evaluateButton;
		internal System.Windows.Forms.Label MessageLabel;
		private Nevron.UI.WinForm.Controls.NDecorator nDecorator1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private Nevron.UI.WinForm.Controls.NButton exitButton;
		internal System.Windows.Forms.Label eulaLabel;
		private Nevron.UI.WinForm.Controls.NButton purchaseButton;
		private System.ComponentModel.Container components = null;

		internal EvaluationNagScreen()
		{
			InitializeComponent();

			// Locks the form at its designed 426x488 client size with no grip, resizing, maximize
			// or minimize, and turns ShowCaptionImage off even though InitializeComponent loads a
			// CaptionImage.
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Sizable = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowCaptionImage = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components container is released only on explicit disposal; the
			// finalizer path goes straight to the base.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		internal override void ValidateLicense()
		{
		}

		#region Implementation
		private void OnPurchaseButtonClicked(object sender, System.EventArgs e)
		{
			// Any failure to start the browser is swallowed, so the dialog still closes.
			try
			{
				Process.Start("http://www.uicontrols.example/Purchase.aspx");
			}
			catch
			{}

			this.Close () ;
		}

		private void OnEvaluateButtonClicked(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void OnExitButtonClicked(object sender, System.EventArgs e)
		{
			// Exit asks every message loop to stop and closes the application's forms; DoEvents
			// then processes messages already queued before the handler returns.
			System.Windows.Forms.Application.Exit();
			System.Windows.Forms.Application.DoEvents();
		}
		#endregion

		#region Designer code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EvaluationNagScreen));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.evaluateButton = new Nevron.UI.WinForm.Controls.NButton();
			this.purchaseButton = new Nevron.UI.WinForm.Controls.NButton();
			this.MessageLabel = new System.Windows.Forms.Label();
			this.nDecorator1 = new Nevron.UI.WinForm.Controls.NDecorator();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.exitButton = new Nevron.UI.WinForm.Controls.NButton();
			this.eulaLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nDecorator1)).BeginInit();
			this.nDecorator1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(424, 331);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// evaluateButton
			// 
			this.evaluateButton.Location = new System.Drawing.Point(328, 392);
			this.evaluateButton.Name = "evaluateButton";
			this.evaluateButton.Size = new System.Drawing.Size(96, 24);
			this.evaluateButton.TabIndex = 0;
			this.evaluateButton.Text = "E&valuate";
			this.evaluateButton.Click += new System.EventHandler(this.OnEvaluateButtonClicked);
			// 
			// purchaseButton
			// 
			this.purchaseButton.Location = new System.Drawing.Point(328, 424);
			this.purchaseButton.Name = "purchaseButton";
			this.purchaseButton.Size = new System.Drawing.Size(96, 24);
			this.purchaseButton.TabIndex = 1;
			this.purchaseButton.Text = "&Purchase";
			this.purchaseButton.Click += new System.EventHandler(this.OnPurchaseButtonClicked);
			// 
			// MessageLabel
			// 
			this.MessageLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.MessageLabel.Location = new System.Drawing.Point(136, 400);
			this.MessageLabel.Name = "messageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(184, 80);
			this.MessageLabel.TabIndex = 2;
			// 
			// nDecorator1
			// 
			this.nDecorator1.ClientPadding.Left = 4;
			this.nDecorator1.Controls.Add(this.label1);
			this.nDecorator1.Dock = System.Windows.Forms.DockStyle.Top;
			this.nDecorator1.FillInfo.Gradient1 = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(204)));
			this.nDecorator1.FillInfo.Gradient2 = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(102)), ((System.Byte)(0)));
			this.nDecorator1.FillInfo.GradientStyle = GradientStyle.Vista;
			this.nDecorator1.Location = new System.Drawing.Point(0, 331);
			this.nDecorator1.Name = "nDecorator1";
			this.nDecorator1.Size = new System.Drawing.Size(424, 29);
			this.nDecorator1.StrokeInfo.Draw = false;
			this.nDecorator1.TabIndex = 3;
			this.nDecorator1.Text = "nDecorator1";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(420, 29);
			this.label1.TabIndex = 0;
			this.label1.Text = "Copyright © 1998-2006 Nevron LLC. All rights reserved.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(0, 360);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(123, 123);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 4;
			this.pictureBox2.TabStop = false;
			// 
			// exitButton
			// 
			this.exitButton.Location = new System.Drawing.Point(328, 456);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new System.Drawing.Size(96, 24);
			this.exitButton.TabIndex = 5;
			this.exitButton.Text = "&E&xit";
			this.exitButton.Click += new System.EventHandler(this.OnExitButtonClicked);
			// 
			// eulaLabel
			// 
			this.eulaLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.eulaLabel.Location = new System.Drawing.Point(136, 368);
			this.eulaLabel.Name = "label2";
			this.eulaLabel.Size = new System.Drawing.Size(168, 24);
			this.eulaLabel.TabIndex = 6;
			this.eulaLabel.Text = "By continuing the evaluation you agree to be bound by the provided EULA.";
			// 
			// EvaluationNagScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.CaptionImage = ((System.Drawing.Image)(resources.GetObject("$this.CaptionImage")));
			this.ClientSize = new System.Drawing.Size(426, 488);
			this.Controls.Add(this.eulaLabel);
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.purchaseButton);
			this.Controls.Add(this.evaluateButton);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.nDecorator1);
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.pictureBox1);
			this.Name = "NNagScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Nevron User Interface Evaluation Mode";
			((System.ComponentModel.ISupportInitialize)(this.nDecorator1)).EndInit();
			this.nDecorator1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
