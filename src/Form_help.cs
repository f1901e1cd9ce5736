/*
 * Shows a read-only, vertically scrolling text box that fills the window with fixed usage notes on
 * steps, link types, sub-grafcets and file commands.
 */
using System;
using System.Windows.Forms;

namespace Grafcet_design_v4
{
    public class Form_help : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox TB_help;

        public Form_help()
        {
            InitializeComponent();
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
            this.TB_help = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // TB_help
            // 
            this.TB_help.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_help.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_help.Multiline = true;
            this.TB_help.Name = "TB_help";
            this.TB_help.ReadOnly = true;
            this.TB_help.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TB_help.TabStop = false;
            this.TB_help.Text = String.Join("\r\n", new string[] {
            "Steps",
            "  Add appends a step after the last one of the shown chart and links it; select a step in the Step List or click its box to edit it.",
            "  Number : the step to edit. Type : initial, normal or sub_grafcet. Action : the step's action name.",
            "  Output Type : the link that leaves the step. Output Number [a,b] : the steps it leads to.",
            "  Condition [c,d] : the transition conditions. The lists in [ ] are comma-separated.",
            "  Apply (or Enter, or a change of a combo box) saves the fields; Remove deletes the step.",
            "",
            "Output types",
            "  track : one transition to one step.",
            "  divergence_and : one transition to several steps that all start (double line).",
            "  convergence_and : several steps that all end in one transition (double line).",
            "  divergence_or : the step leads to one of several steps, one condition each.",
            "  convergence_or : several steps, one condition each, lead to one step.",
            "  none : no link.",
            "",
            "Sub-grafcets",
            "  A step n of type sub_grafcet holds its own steps, numbered n*10+i, and gets a node in the Grafcet tree.",
            "  Select the node, or click the step's action box, to show and edit its steps; the mouse back button returns.",
            "  A box under the mouse is marked red. Ctrl + mouse wheel zooms.",
            "",
            "File",
            "  New : an empty chart. Open .json / Save as .json : the chart. Save as .png : the drawing.",
            "  Export .C, Export Python : the chart and its sub-grafcets as one C or Python file. Export .vhd : the main chart as one VHDL file.",
            "  Export VHDL Project : one .vhd file per entity (Main and each sub-grafcet) into a folder."});
            // 
            // Form_help
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 560);
            this.Controls.Add(this.TB_help);
            this.Name = "Form_help";
            this.Text = "Help";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
