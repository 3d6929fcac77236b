/*
 * Shows a small tool window for choosing a serial port from the names passed in and one of two
 * speeds. Pressing the button copies the choice into the shared 通信情報CL object, saves it through
 * PutPortSpeed and closes the form. Nothing is changed or saved until a port is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using JalraLin;

namespace DalbeRia
{
	public class PortSettingsForm : Form
	{
		/// <summary>
		/// The order of pn matters: Load adds its entries in order and the button maps the selected
		/// index back into pn.
		/// </summary>
		public PortSettingsForm(string[] pn, 通信情報CL comset, 通信条件読取保存CL reg)
		{
			try
			{
				InitializeComponent();
				PortNames = pn;
				通信情報 = comset;
				条件読取保存 = reg;
			}
			catch
			{
				// If building the controls fails, the partly built form is disposed before the
				// exception is rethrown.
				base.Dispose(true);
				throw;
			}
		}
		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		private void InitializeComponent()
		{
			this.通信ｽﾋﾟｰﾄﾞCB = new ComboBox();
			this.通信ﾎﾟｰﾄCB = new ComboBox();
			this.label2 = new Label();
			this.label1 = new Label();
			this.設定Btn = new Button();
			base.SuspendLayout();
			this.通信ｽﾋﾟｰﾄﾞCB.BackColor = Color.White;
			this.通信ｽﾋﾟｰﾄﾞCB.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.通信ｽﾋﾟｰﾄﾞCB.FormattingEnabled = true;
			this.通信ｽﾋﾟｰﾄﾞCB.Items.AddRange(new object[]
			{
				"460800",
				"115200"
			});
			this.通信ｽﾋﾟｰﾄﾞCB.Location = new Point(78, 40);
			this.通信ｽﾋﾟｰﾄﾞCB.Name = "通信ｽﾋﾟｰﾄﾞCB";
			this.通信ｽﾋﾟｰﾄﾞCB.Size = new Size(70, 20);
			this.通信ｽﾋﾟｰﾄﾞCB.TabIndex = 7;
			this.通信ｽﾋﾟｰﾄﾞCB.KeyPress += this.CB_KeyPress;
			this.通信ﾎﾟｰﾄCB.BackColor = Color.White;
			this.通信ﾎﾟｰﾄCB.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.通信ﾎﾟｰﾄCB.FormattingEnabled = true;
			this.通信ﾎﾟｰﾄCB.Location = new Point(78, 10);
			this.通信ﾎﾟｰﾄCB.Name = "通信ﾎﾟｰﾄCB";
			this.通信ﾎﾟｰﾄCB.Size = new Size(70, 20);
			this.通信ﾎﾟｰﾄCB.TabIndex = 6;
			this.通信ﾎﾟｰﾄCB.KeyPress += this.CB_KeyPress;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(10, 44);
			this.label2.Name = "label2";
			this.label2.Size = new Size(66, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = "通信スピード";
			this.label1.AutoSize = true;
			this.label1.Location = new Point(10, 14);
			this.label1.Name = "label1";
			this.label1.Size = new Size(57, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "通信ポート";
			this.設定Btn.Cursor = Cursors.Hand;
			this.設定Btn.Location = new Point(162, 36);
			this.設定Btn.Name = "設定Btn";
			this.設定Btn.Size = new Size(76, 23);
			this.設定Btn.TabIndex = 13;
			this.設定Btn.Text = "設定";
			this.設定Btn.UseVisualStyleBackColor = true;
			this.設定Btn.Click += this.設定Btn_Click;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Gold;
			base.ClientSize = new Size(249, 73);
			base.Controls.Add(this.設定Btn);
			base.Controls.Add(this.通信ｽﾋﾟｰﾄﾞCB);
			base.Controls.Add(this.通信ﾎﾟｰﾄCB);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "PortSettingsForm";
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "通信ﾎﾟｰﾄ設定";
			base.Load += this.PortSettingsForm_Load;
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		private void PortSettingsForm_Load(object sender, EventArgs e)
		{
			foreach (string item in this.PortNames)
			{
				this.通信ﾎﾟｰﾄCB.Items.Add(item);
			}
			// Preselects 460800, the first speed entry.
			this.通信ｽﾋﾟｰﾄﾞCB.SelectedIndex = 0;
		}
		private void 設定Btn_Click(object sender, EventArgs e)
		{
			// With no port selected, the click does nothing and the form stays open.
			if (this.通信ﾎﾟｰﾄCB.SelectedIndex >= 0)
			{
				this.通信情報.通信ﾎﾟｰﾄ = this.PortNames[this.通信ﾎﾟｰﾄCB.SelectedIndex];
				// Index 1 gives 115200; index 0 or any other value falls back to 460800.
				switch (this.通信ｽﾋﾟｰﾄﾞCB.SelectedIndex)
				{
				case 1:
					this.通信情報.通信ｽﾋﾟｰﾄﾞ = 115200;
					break;
				default:
					this.通信情報.通信ｽﾋﾟｰﾄﾞ = 460800;
					break;
				}
				this.条件読取保存.PutPortSpeed(this.通信情報.通信ﾎﾟｰﾄ, this.通信情報.通信ｽﾋﾟｰﾄﾞ);
				base.Close();
			}
		}

		private void CB_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Replacing the typed character with '\0' discards it, so the user can only pick from
			// the lists, not type values.
			e.KeyChar = '\0';
		}
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private string[] PortNames;
		private 通信情報CL 通信情報;
		private 通信条件読取保存CL 条件読取保存;
		private ComboBox 通信ﾎﾟｰﾄCB;
		private ComboBox 通信ｽﾋﾟｰﾄﾞCB;
		private Label label2;
		private Label label1;
		private Button 設定Btn;
		private System.ComponentModel.Container components = null;
	}
}
