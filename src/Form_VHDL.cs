/*
 * Lets the user enter, for the main chart and for each sub-grafcet, the VHDL ports, internal
 * signals and component pin connections, then writes one .vhd file per entity. The constructor
 * walks the step tree to collect the entity names, and selecting the first list entry loads Main
 * into the three grids. The grids hold only one entity at a time. SaveEntity copies them back into
 * the per-entity dictionaries before every switch and before Export, and LoadEntity refills them
 * from those dictionaries. Component pins are not stored on their own: each sub-grafcet step
 * exposes the current port list of the entity it names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Grafcet_Design;

namespace Grafcet_design_v4
{
    public class Form_VHDL : Form
    {
        // 每個 entity (Main 與每個子圖) 的名稱、步驟、腳位與內部訊號
        public List<string> entity_name_list;
        public Dictionary<string, List<Step>> entity_step_list;
        /// <summary>
        /// Ports of each entity, which also serve as the pins every component instance of that
        /// entity shows in its parent's connection grid. Each list starts empty and changes only in
        /// SaveEntity.
        /// </summary>
        public Dictionary<string, List<EntityPin>> entity_pin_list;
        public Dictionary<string, List<Register>> register_list;

        // 子圖元件腳位所連接的訊號, key : entity\step number\pin
        public Dictionary<string, string> connection_list;

        /// <summary>
        /// Entity whose data is shown in the grids. It stays null until the first selection, which
        /// tells the selection handler there is nothing to save yet.
        /// </summary>
        public string entity_now;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox LB_entity;
        private System.Windows.Forms.DataGridView DGV_port;
        private System.Windows.Forms.DataGridView DGV_signal;
        private System.Windows.Forms.DataGridView DGV_connection;
        private System.Windows.Forms.DataGridViewTextBoxColumn port_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn port_direction;
        private System.Windows.Forms.DataGridViewTextBoxColumn port_type;
        private System.Windows.Forms.DataGridViewTextBoxColumn signal_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn signal_type;
        private System.Windows.Forms.DataGridViewTextBoxColumn connection_component;
        private System.Windows.Forms.DataGridViewTextBoxColumn connection_pin;
        private System.Windows.Forms.DataGridViewTextBoxColumn connection_signal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button BTN_export;

        public Form_VHDL(List<Step> sl)
        {
            InitializeComponent();

            entity_name_list = new List<string>();
            entity_step_list = new Dictionary<string, List<Step>>();
            entity_pin_list = new Dictionary<string, List<EntityPin>>();
            register_list = new Dictionary<string, List<Register>>();
            connection_list = new Dictionary<string, string>();
            entity_now = null;

            EntityRecursion("Main", sl);
            foreach (string name in entity_name_list)
            {
                LB_entity.Items.Add(name);
            }
            // Moving the index from -1 to 0 raises SelectedIndexChanged, which loads Main. Main is
            // always the first name, so the list is never empty here.
            LB_entity.SelectedIndex = 0;
        }

        /// <summary>
        /// Walks depth-first with the parent before its children. For example, a Main whose step 7
        /// is a sub_grafcet with action sub7 yields the names Main, sub7, and the child entity is
        /// named after the step's action.
        /// </summary>
        private void EntityRecursion(string name, List<Step> sl)
        {
            entity_name_list.Add(name);
            entity_step_list[name] = sl;
            entity_pin_list[name] = new List<EntityPin>();
            register_list[name] = new List<Register>();
            foreach (Step step in sl)
            {
                if (step.step_type == StepType.sub_grafcet)
                {
                    EntityRecursion(step.step_action, step.sub_grafcet);
                }
            }
        }

        /// <summary>
        /// Builds one component per sub_grafcet step of the named entity, with a pin for every port
        /// currently saved for the child entity. A child whose ports were never saved gives a
        /// component with no pins.
        /// </summary>
        private List<Component> GetComponentList(string name)
        {
            List<Component> cl = new List<Component>();
            foreach (Step step in entity_step_list[name])
            {
                if (step.step_type == StepType.sub_grafcet)
                {
                    Component c = new Component(step.step_action, step.step_number, step.link_output_number[0]);
                    foreach (EntityPin ep in entity_pin_list[step.step_action])
                    {
                        string key = name + "\\" + step.step_number + "\\" + ep.name;
                        // Example: pin clk of the component at step 7 in Main has the key
                        // Main\7\clk. With no stored entry, it connects to a signal of the same
                        // name, clk.
                        string connection = connection_list.ContainsKey(key) ? connection_list[key] : ep.name;
                        c.component_pin_list.Add(new ComponentPin(ep.name, ep.direction, ep.type, connection));
                    }
                    cl.Add(c);
                }
            }
            return cl;
        }

        /// <summary>
        /// Convert.ToString turns a null cell, such as one in the grid's empty new row, into an
        /// empty string. For example, a direction cell holding only spaces returns the default, in.
        /// </summary>
        private string CellText(DataGridViewRow row, int column, string default_text)
        {
            string text = Convert.ToString(row.Cells[column].Value).Trim();
            return text == "" ? default_text : text;
        }

        // 表格 --> 目前 entity 的資料
        private void SaveEntity()
        {
            DGV_port.EndEdit();
            DGV_signal.EndEdit();
            DGV_connection.EndEdit();
            // The port and signal lists are rebuilt from scratch, so a deleted row drops its entry
            // and a row without a name is skipped.
            entity_pin_list[entity_now] = new List<EntityPin>();
            foreach (DataGridViewRow row in DGV_port.Rows)
            {
                if (CellText(row, 0, "") != "")
                    entity_pin_list[entity_now].Add(new EntityPin(CellText(row, 0, ""), CellText(row, 1, "in"), CellText(row, 2, "std_logic")));
            }
            register_list[entity_now] = new List<Register>();
            foreach (DataGridViewRow row in DGV_signal.Rows)
            {
                if (CellText(row, 0, "") != "")
                    register_list[entity_now].Add(new Register(CellText(row, 0, ""), CellText(row, 1, "std_logic")));
            }
            foreach (DataGridViewRow row in DGV_connection.Rows)
            {
                // The key is rebuilt from the row's Tag and pin name in the same shape
                // GetComponentList reads, and an empty Connected to cell stores the pin name.
                // Entries are overwritten but never removed.
                connection_list[entity_now + "\\" + row.Tag + "\\" + CellText(row, 1, "")] = CellText(row, 2, CellText(row, 1, ""));
            }
        }

        // 目前 entity 的資料 --> 表格
        private void LoadEntity()
        {
            DGV_port.Rows.Clear();
            foreach (EntityPin ep in entity_pin_list[entity_now])
            {
                DGV_port.Rows.Add(ep.name, ep.direction, ep.type);
            }
            DGV_signal.Rows.Clear();
            foreach (Register r in register_list[entity_now])
            {
                DGV_signal.Rows.Add(r.name, r.type);
            }
            DGV_connection.Rows.Clear();
            foreach (Component c in GetComponentList(entity_now))
            {
                foreach (ComponentPin cp in c.component_pin_list)
                {
                    // The Tag carries the component's active_number, which no column shows,
                    // because SaveEntity needs it to rebuild the connection key.
                    DGV_connection.Rows[DGV_connection.Rows.Add(c.sub_grafcet, cp.name, cp.connection_pin)].Tag = c.active_number;
                }
            }
        }

        // 每個 entity 輸出一個 <entity>.vhd 到 folder
        public void Export(string folder)
        {
            // Saves the grids first so the entity on screen is exported with its latest edits.
            SaveEntity();
            foreach (string name in entity_name_list)
            {
                string text = "";
                text += CodeConvert.VHDL.GetHeader();
                text += CodeConvert.VHDL.GetEntity(name, entity_step_list[name], entity_pin_list[name]);
                text += CodeConvert.VHDL.GetArchitecture(name, entity_step_list[name], register_list[name], GetComponentList(name));
                // Writes folder\<name>.vhd and replaces any existing file. An exception stops the
                // loop, and files already written stay in place.
                File.WriteAllText(Path.Combine(folder, name + ".vhd"), text);
            }
        }

        private void LB_entity_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (LB_entity.SelectedIndex < 0)
                return;
            // Saves the outgoing entity before entity_now changes. Otherwise LoadEntity would
            // clear the grids and lose its edits.
            if (entity_now != null)
                SaveEntity();
            entity_now = entity_name_list[LB_entity.SelectedIndex];
            LoadEntity();
        }

        private void BTN_export_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Export(fbd.SelectedPath);
                    MessageBox.Show("VHDL files written to " + fbd.SelectedPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Export error : " + ex.Message);
                }
            }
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
            this.LB_entity = new System.Windows.Forms.ListBox();
            this.DGV_port = new System.Windows.Forms.DataGridView();
            this.DGV_signal = new System.Windows.Forms.DataGridView();
            this.DGV_connection = new System.Windows.Forms.DataGridView();
            this.port_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.port_direction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.port_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.signal_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.signal_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.connection_component = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.connection_pin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.connection_signal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.BTN_export = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_port)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_signal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_connection)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Entity";
            // 
            // LB_entity
            // 
            this.LB_entity.Location = new System.Drawing.Point(12, 28);
            this.LB_entity.Name = "LB_entity";
            this.LB_entity.Size = new System.Drawing.Size(200, 480);
            this.LB_entity.TabIndex = 0;
            this.LB_entity.SelectedIndexChanged += new System.EventHandler(this.LB_entity_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(230, 9);
            this.label2.Name = "label2";
            this.label2.Text = "Ports";
            // 
            // port_name
            // 
            this.port_name.HeaderText = "Name";
            this.port_name.Name = "port_name";
            // 
            // port_direction
            // 
            this.port_direction.HeaderText = "Direction (in)";
            this.port_direction.Name = "port_direction";
            // 
            // port_type
            // 
            this.port_type.HeaderText = "Type (std_logic)";
            this.port_type.Name = "port_type";
            this.port_type.Width = 200;
            // 
            // DGV_port
            // 
            this.DGV_port.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.port_name,
            this.port_direction,
            this.port_type});
            this.DGV_port.Location = new System.Drawing.Point(230, 28);
            this.DGV_port.Name = "DGV_port";
            this.DGV_port.Size = new System.Drawing.Size(540, 150);
            this.DGV_port.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(230, 188);
            this.label3.Name = "label3";
            this.label3.Text = "Signals";
            // 
            // signal_name
            // 
            this.signal_name.HeaderText = "Name";
            this.signal_name.Name = "signal_name";
            // 
            // signal_type
            // 
            this.signal_type.HeaderText = "Type (std_logic)";
            this.signal_type.Name = "signal_type";
            this.signal_type.Width = 200;
            // 
            // DGV_signal
            // 
            this.DGV_signal.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.signal_name,
            this.signal_type});
            this.DGV_signal.Location = new System.Drawing.Point(230, 207);
            this.DGV_signal.Name = "DGV_signal";
            this.DGV_signal.Size = new System.Drawing.Size(540, 140);
            this.DGV_signal.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(230, 357);
            this.label4.Name = "label4";
            this.label4.Text = "Component pins";
            // 
            // connection_component
            // 
            this.connection_component.HeaderText = "Component";
            this.connection_component.Name = "connection_component";
            this.connection_component.ReadOnly = true;
            // 
            // connection_pin
            // 
            this.connection_pin.HeaderText = "Pin";
            this.connection_pin.Name = "connection_pin";
            this.connection_pin.ReadOnly = true;
            // 
            // connection_signal
            // 
            this.connection_signal.HeaderText = "Connected to";
            this.connection_signal.Name = "connection_signal";
            this.connection_signal.Width = 200;
            // 
            // DGV_connection
            // 
            this.DGV_connection.AllowUserToAddRows = false;
            this.DGV_connection.AllowUserToDeleteRows = false;
            this.DGV_connection.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.connection_component,
            this.connection_pin,
            this.connection_signal});
            this.DGV_connection.Location = new System.Drawing.Point(230, 376);
            this.DGV_connection.Name = "DGV_connection";
            this.DGV_connection.Size = new System.Drawing.Size(540, 132);
            this.DGV_connection.TabIndex = 3;
            // 
            // BTN_export
            // 
            this.BTN_export.Location = new System.Drawing.Point(670, 518);
            this.BTN_export.Name = "BTN_export";
            this.BTN_export.Size = new System.Drawing.Size(100, 28);
            this.BTN_export.TabIndex = 4;
            this.BTN_export.Text = "Export";
            this.BTN_export.UseVisualStyleBackColor = true;
            this.BTN_export.Click += new System.EventHandler(this.BTN_export_Click);
            // 
            // Form_VHDL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 556);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LB_entity);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.DGV_port);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DGV_signal);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.DGV_connection);
            this.Controls.Add(this.BTN_export);
            this.Name = "Form_VHDL";
            this.Text = "Export VHDL Project";
            ((System.ComponentModel.ISupportInitialize)(this.DGV_port)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_signal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_connection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
