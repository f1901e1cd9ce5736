/*
 * Shows a fixed-size About dialog with the program name, a description, and a version label that
 * the constructor fills from the executing assembly's four-part version number.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Grafcet_design_v4
{
    public class Form_about : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LB_name;
        private System.Windows.Forms.Label LB_version;
        private System.Windows.Forms.Label LB_description;

        public Form_about()
        {
            InitializeComponent();

            LB_version.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.LB_name = new System.Windows.Forms.Label();
            this.LB_version = new System.Windows.Forms.Label();
            this.LB_description = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LB_name
            // 
            this.LB_name.AutoSize = true;
            this.LB_name.Font = new System.Drawing.Font("Times New Roman", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LB_name.Location = new System.Drawing.Point(20, 20);
            this.LB_name.Name = "LB_name";
            this.LB_name.Text = "IXVIVAN Grafcet Design";
            // 
            // LB_version
            // 
            this.LB_version.AutoSize = true;
            this.LB_version.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LB_version.Location = new System.Drawing.Point(20, 60);
            this.LB_version.Name = "LB_version";
            // 
            // LB_description
            // 
            this.LB_description.AutoSize = true;
            this.LB_description.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LB_description.Location = new System.Drawing.Point(20, 95);
            this.LB_description.Name = "LB_description";
            this.LB_description.Text = "Draws and edits Grafcet charts and exports them as C, Python and VHDL.";
            // 
            // Form_about
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 140);
            this.Controls.Add(this.LB_name);
            this.Controls.Add(this.LB_version);
            this.Controls.Add(this.LB_description);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Form_about";
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
