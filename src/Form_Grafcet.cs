/*
 * Runs the main editor window for Grafcet step diagrams, holding the whole model in one
 * GrafcetGraphics instance and showing the grafcet chosen in the tree as a drawing, a step list
 * and a set of edit fields. The string TV_fullpath ties the views together: every redraw, edit and
 * hit test looks up the step list or GrafcetNode for that path. Apply, AddStep and RemoveStep
 * change the step list of that node and then refresh the views. UpdateTV replaces the model
 * instance and rebuilds its node list from the main step list, so node indices taken before it are
 * stale afterwards. Menu handlers load and save JSON and export the drawing or generated C, VHDL
 * and Python code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using Grafcet_Design;

namespace Grafcet_design_v4
{
    /// <summary>
    /// A WinForms window whose handlers share the fields below; all of them run on the UI thread,
    /// so the flags work as simple guards between nested events.
    /// </summary>
    public class Form_Grafcet : Form
    {
        /// <summary>
        /// Off-screen bitmap that every redraw paints into through a short-lived Graphics; the
        /// picture box shows this same object.
        /// </summary>
        public Bitmap frame;
        /// <summary>
        /// Owns the diagram model (step lists and the flat GrafcetNode list); it is replaced on
        /// New, Open and every UpdateTV.
        /// </summary>
        public GrafcetGraphics grafcet_graphics;
        public Form_about form_about;
        /// <summary>
        /// Tree node of the grafcet now on screen; its child nodes line up, in order, with the
        /// sub_grafcet steps of the shown list, which PB_grafcet_MouseDown relies on.
        /// </summary>
        public TreeNode TN_now;
        /// <summary>
        /// Back-navigation history: BeforeSelect pushes the parent of the node being entered, and
        /// the mouse back button pops it.
        /// </summary>
        public Stack<TreeNode> TN_stack;

        public int TV_level;
        public int TV_index;
        /// <summary>
        /// Step number under the pointer or chosen in the list, passed to the renderer for
        /// highlighting; -1 means none.
        /// </summary>
        public int focus_number;
        /// <summary>
        /// Step number of the sub_grafcet step whose label box is under the pointer; -1 means none.
        /// </summary>
        public int focus_sub_grafcet;

        /// <summary>
        /// Set while the back button selects a popped node, so BeforeSelect does not push that move
        /// back onto the history.
        /// </summary>
        public bool TN_stack_pop_flag;
        public bool select_from_mouse;
        /// <summary>
        /// True while a key with Control held is down in a text box or the tree; the mouse wheel
        /// zooms only while it is set.
        /// </summary>
        public bool ctrl_flag;

        /// <summary>
        /// Backslash-separated tree path such as "Main\B"; it is the key for SelectStepListAdvance
        /// and GetGrafcetNodeIndexAdvance, and "Main" is the root.
        /// </summary>
        public string TV_fullpath;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openjsonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem savejsonToolStripMenuItem;
        private System.Windows.Forms.Panel PN_grafcet;
        private System.Windows.Forms.PictureBox PB_grafcet;
        private System.Windows.Forms.Panel PN_tree_Grafcet;
        private System.Windows.Forms.TreeView TV_grafcet;
        private System.Windows.Forms.TableLayoutPanel TLP_main;
        private System.Windows.Forms.TabControl TC_grafcet;
        private System.Windows.Forms.TabPage TP_grafcet;
        private System.Windows.Forms.TabPage TP_step;
        private System.Windows.Forms.ListView LV_step;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TextBox TB_Number;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CB_output_type;
        private System.Windows.Forms.ComboBox CB_step_type;
        private System.Windows.Forms.TextBox TB_condition;
        private System.Windows.Forms.TextBox TB_output_number;
        private System.Windows.Forms.TextBox TB_action;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button BTN_remove;
        private System.Windows.Forms.Button BTN_add;
        private System.Windows.Forms.Button BTN_apply;
        private System.Windows.Forms.ToolStripMenuItem saveAspngToolStripMenuItem;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportCToolStripMenuItem;
        private System.Windows.Forms.Panel PN_Information;
        private System.Windows.Forms.Label LB_filename;
        private System.Windows.Forms.ToolStripMenuItem exportvhdlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportVHDLProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportPythonToolStripMenuItem;

        /// <summary>
        /// Starts with the root grafcet selected, nothing focused and Apply and Remove disabled,
        /// because they need a step chosen in the list.
        /// </summary>
        public Form_Grafcet()
        {
            InitializeComponent();

            TV_level = 0;
            TV_index = 0;
            TV_fullpath = "Main";
            focus_number = -1;
            focus_sub_grafcet = -1;
            BTN_apply.Enabled = false;
            BTN_remove.Enabled = false;

            TN_stack_pop_flag = false;
            select_from_mouse = false;
            ctrl_flag = false;
            TN_now = null;
            TN_stack = new Stack<TreeNode>();

            // The bitmap takes the picture box size from the designer (3840x2160); later zooming
            // resizes only the control, and Zoom mode scales the image into it.
            frame = new Bitmap(PB_grafcet.Width, PB_grafcet.Height);
            grafcet_graphics = new GrafcetGraphics(PB_grafcet.Width, PB_grafcet.Height, Graphics.FromImage(frame));

            form_about = new Form_about();

            LB_filename.Text = "File : ";
        }
        /// <summary>
        /// Redraws the given step list into frame with the current highlight; a failure is only
        /// written to the console, so the old image stays.
        /// </summary>
        private void UpdatePB(List<Step> sl)
        {

            try
            {
                // A throwaway renderer on a new Graphics for the same bitmap, so drawing does not
                // change the layout state of grafcet_graphics.
                GrafcetGraphics temp = new GrafcetGraphics(PB_grafcet.Width, PB_grafcet.Height, Graphics.FromImage(frame), sl);
                // The focus values must be copied before RefreshFrame or the highlight is lost.
                temp.focus_number = focus_number;
                temp.focus_sub_grafcet = focus_sub_grafcet;
                temp.RefreshFrame();
                PB_grafcet.Image = frame;
                // Releases the GDI handle made by Graphics.FromImage on every redraw; the bitmap
                // itself stays in use.
                temp.graphics.Dispose();
            }
            catch (Exception e)
            {

                Console.WriteLine(e.ToString());
            }
        }
        /// <summary>
        /// Refills the Step List tab, one row per step in list order, so a row index equals the
        /// position of the step in sl.
        /// </summary>
        public void UpdateLV(List<Step> sl)
        {
            LV_step.Items.Clear();
            foreach (Step step in sl)
            {
                ListViewItem lvi = new ListViewItem(step.step_number.ToString());
                // A trailing "*" on the action marks a step that opens a sub-grafcet.
                if (step.step_type == StepType.sub_grafcet)
                {
                    lvi.SubItems.Add(step.step_action + "*");
                }
                else
                {
                    lvi.SubItems.Add(step.step_action);
                }
                LV_step.Items.Add(lvi);
            }
        }
        /// <summary>
        /// Rebuilds the tree from the main step list and, as a side effect, a fresh model whose
        /// node list NodeRecursion fills.
        /// </summary>
        private void UpdateTV(List<Step> step_list)
        {

            TV_grafcet.Nodes.Clear();
            //預設Grafcet,Main 不會改變
            TreeNode treenode = new TreeNode("Main");

            // Must come before NodeRecursion, which appends to this new instance's
            // grafcet_node_list; otherwise nodes would pile up on the old list.
            grafcet_graphics = new GrafcetGraphics(PB_grafcet.Width, PB_grafcet.Height, Graphics.FromImage(frame), step_list);

            TV_grafcet.Nodes.Add(NodeRecursion(step_list, treenode, 0, 0, 0, "Main"));
            //使節點展開
            TV_grafcet.ExpandAll();
            // Selection context falls back to the root node after every rebuild.
            TN_now = TV_grafcet.Nodes[0];
        }
        /// <summary>
        /// Depth-first walk that records one GrafcetNode per step list and adds a tree child for
        /// each sub_grafcet step in list order. Example: in Main, step 2 of type sub_grafcet with
        /// action "B" gives the tree child "B" and a node at level 1, index 0, pre_number 2, path
        /// "Main\B".
        /// </summary>
        private TreeNode NodeRecursion(List<Step> step_list, TreeNode node, int level, int index, int pre_number, string fullpath)
        {
            // A sub_grafcet step with no child list still gets a node, with an empty list.
            if (step_list == null)
            {
                step_list = new List<Step>();
            }
            //跑遍所有節點，若為子圖則深度加一
            //同時建立 GrafcetNode 物件用於後續Grafcet作圖
            grafcet_graphics.grafcet.grafcet_node_list.Add(new GrafcetNode(level, index, pre_number, fullpath, step_list));
            // The index parameter has already been stored for this node; from here on it counts
            // sub_grafcet children, so siblings get 0, 1, 2 in order.
            index = 0;
            foreach (Step step in step_list)
            {
                if (step.step_type == StepType.sub_grafcet)
                {
                    TreeNode retreenode = new TreeNode(step.step_action);

                    node.Nodes.Add(retreenode);
                    // The path is built with "\", the default TreeView path separator, so it
                    // equals the TreeNode.FullPath that AfterSelect later stores in TV_fullpath.
                    NodeRecursion(step.sub_grafcet, retreenode, level + 1, index, step.step_number, fullpath + "\\" + step.step_action);
                    index++;
                }
            }
            return node;
        }

        /// <summary>
        /// Redraws picture and list for the grafcet at TV_fullpath; the tree is left as is.
        /// </summary>
        private void UpdateForm()
        {
            List<Step> sl = grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath);

            UpdatePB(sl);
            UpdateLV(sl);
        }
        /// <summary>
        /// Fills the edit fields from the step at index step_number % 10, so the list position is
        /// taken from the last digit of the number. Example: step 23 reads sl[3].
        /// </summary>
        private void UpdateLB(int step_number, List<Step> sl)
        {
            Step s = sl[step_number % 10];
            TB_action.Text = s.step_action;
            string str = "";
            // Conditions are joined with "," to form the text that SplitCondition later splits
            // again.
            for (int i = 0; i < s.condition_list.Count; i++)
            {
                str += s.condition_list[i];
                if (i + 1 < s.condition_list.Count)
                    str += ",";
            }
            TB_condition.Text = str;
            str = "";
            for (int i = 0; i < s.link_output_number.Count; i++)
            {
                str += s.link_output_number[i];
                if (i + 1 < s.link_output_number.Count)
                    str += ",";
            }
            TB_output_number.Text = str;
            TB_Number.Text = s.step_number.ToString();
            // The combo indices are the enum values cast to int, so the order of the combo items
            // must match the numeric order of LinkType and StepType.
            CB_output_type.SelectedIndex = (int)s.link_output_type;
            CB_step_type.SelectedIndex = (int)s.step_type;
        }

        /// <summary>
        /// Splits on ","; an empty box yields one empty string, not an empty list, and spaces are
        /// kept in each part.
        /// </summary>
        private List<string> SplitCondition(string str)
        {
            List<string> temp = new List<string>();
            try
            {
                string[] a = Regex.Split(str, ",", RegexOptions.IgnoreCase);
                foreach (string b in a)
                    temp.Add(b);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }
            return temp;

        }
        /// <summary>
        /// Parses comma-separated link targets; parsing stops at the first bad entry and the
        /// numbers parsed so far are returned. Example: "21,x,23" gives [21], and "" gives an empty
        /// list.
        /// </summary>
        private List<int> SplitNumber(string str)
        {
            List<int> temp = new List<int>();
            try
            {
                string[] a = Regex.Split(str, ",", RegexOptions.IgnoreCase);
                foreach (string b in a)
                    temp.Add(Convert.ToInt32(b));
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }
            return temp;
        }

        /// <summary>
        /// Writes the edit fields into the step at index TB_Number % 10 of the current node, then
        /// lets the model renormalise and rebuilds the tree. A number that is not an integer, or an
        /// index outside the list, throws to the caller.
        /// </summary>
        private void Apply()
        {
            int step_number = 0;
            if (TB_Number.Text != "")
            {
                step_number = Convert.ToInt32(TB_Number.Text);
            }
            else
            {
                return;
            }
            int index = grafcet_graphics.grafcet.GetGrafcetNodeIndexAdvance(TV_fullpath);
            // Edits go straight to the GrafcetNode list, which is the form the later conversion
            // reads back from.
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[step_number % 10].step_number = step_number;
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[step_number % 10].step_type = (StepType)CB_step_type.SelectedIndex;
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[step_number % 10].step_action = TB_action.Text;
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[step_number % 10].link_output_type = (LinkType)CB_output_type.SelectedIndex;
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[step_number % 10].link_output_number = SplitNumber(TB_output_number.Text);
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[step_number % 10].condition_list = SplitCondition(TB_condition.Text);
            // The edited step always leaves with an empty child list, so a step set to sub_grafcet
            // starts with no child steps.
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[step_number % 10].sub_grafcet = new List<Step>();

            grafcet_graphics.grafcet.OptimizeStepList(TV_fullpath);
            // The round trip turns the edited node list into nested step lists and back, so nodes
            // of sub-grafcets stay consistent with their parents.
            grafcet_graphics.grafcet.GrafcetNodeToStepList();//將GrafcetNode 轉成 StepList
            grafcet_graphics.grafcet.StepListToGrafcetNode();//把修改過的StepList 轉回GrafcetNode
            // Rebuilding the tree replaces grafcet_graphics, so the next line has to query the new
            // model instead of reusing index.
            UpdateTV(grafcet_graphics.grafcet.SelectStepList(0, 0));

            UpdateLB(step_number, grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath));
        }
        /// <summary>
        /// Appends a step to the current grafcet, chains the former last step to it and redraws.
        /// Example: with parent_number 2 and three steps, the old last step links to 23 and the new
        /// step, numbered 3 with condition "R3", links to 20.
        /// </summary>
        private void AddStep()
        {
            int index = grafcet_graphics.grafcet.GetGrafcetNodeIndexAdvance(TV_fullpath);
            Console.WriteLine(index.ToString());
            int step_number = 0;

            // GetGrafcetNodeIndexAdvance returns -1 when no node matches the path, as after New; a
            // root node is created so the first step has a list to join.
            if (index == -1)//如果是空的，自行新增一個node
            {
                grafcet_graphics.grafcet.grafcet_node_list.Add(new GrafcetNode(0, 0, 0, "Main", new List<Step>()));
                index = 0;
            }
            else
            {

                step_number = grafcet_graphics.grafcet.grafcet_node_list[index].grafcet.Count;
            }

            Step step = new Step();
            step.step_number = step_number;
            step.step_action = "action";
            // Only the first step of a list is made initial; any later one is normal and takes
            // over the link of its predecessor.
            if (step_number - 1 >= 0)
            {
                step.step_type = StepType.normal;
                grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[step_number - 1].link_output_number = new List<int> { (grafcet_graphics.grafcet.grafcet_node_list[index].parent_number) * 10 + step_number };
            }
            else
            {
                step.step_type = StepType.initial;
            }
            // Target numbers are parent_number * 10 plus a position, so every new step loops back
            // to the first step of its own list.
            step.link_output_number = new List<int> { (grafcet_graphics.grafcet.grafcet_node_list[index].parent_number) * 10 };
            step.link_output_type = LinkType.track;
            step.condition_list = new List<string> { "R" + step.step_number };
            // The type here is only initial or normal, so no child list is created.
            if (step.step_type == StepType.sub_grafcet)
                step.sub_grafcet = new List<Step>();
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet.Add(step);
            grafcet_graphics.grafcet.OptimizeStepList(TV_fullpath);


            UpdateForm();
            List<Step> temp = grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath);
            UpdateLB(step.step_number, temp);
            // The tree rebuild comes after the list and fields are filled and replaces the model,
            // so the next edit sees the added step.
            UpdateTV(grafcet_graphics.grafcet.SelectStepList(0, 0));
            int real_number = step.step_number % 10;
            Console.WriteLine("step number:" + real_number);

        }
        /// <summary>
        /// Removes the step at index TB_Number % 10 from the current list, splices its outgoing
        /// link into its predecessor and shifts later link targets down by one.
        /// </summary>
        private void RemoveStep()
        {
            int index = grafcet_graphics.grafcet.GetGrafcetNodeIndexAdvance(TV_fullpath);
            int number = Convert.ToInt32(TB_Number.Text) % 10;
            // The step before the removed one inherits its link targets and link type so the chain
            // stays closed; the first step has no predecessor.
            if (number - 1 >= 0)
            {
                grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[number - 1].link_output_number = grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[number].link_output_number;
                grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[number - 1].link_output_type = grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[number].link_output_type;
            }
            grafcet_graphics.grafcet.grafcet_node_list[index].grafcet.Remove(grafcet_graphics.grafcet.grafcet_node_list[index].grafcet[number]);
            foreach (Step s in grafcet_graphics.grafcet.grafcet_node_list[index].grafcet)
                s.link_output_number = s.link_output_number.Select(n => n % 10 > number ? n - 1 : n).ToList();
            grafcet_graphics.grafcet.OptimizeStepList(TV_fullpath);
            UpdateLV(grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath));
            // Once the first step is removed no step is chosen, so the fields keep their old text.
            if (number - 1 >= 0)
                UpdateLB(number - 1, grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath));
        }
        /// <summary>
        /// Apply and the redraw have separate try blocks so the view is still refreshed after a bad
        /// input.
        /// </summary>
        private void BTN_apply_Click(object sender, EventArgs e)
        {
            try
            {
                Apply();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Step setting error.");

                Console.WriteLine(ex.ToString());
            }

            try
            {
                UpdateForm();
                // Scrolls the wide picture to a third of its range, the same spot every view
                // change returns to.
                PN_grafcet.HorizontalScroll.Value = PN_grafcet.HorizontalScroll.Maximum / 3;
                // Tab page 1 is "Step List".
                TC_grafcet.SelectedTab = TC_grafcet.TabPages[1];
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        private void BTN_add_Click(object sender, EventArgs e)
        {
            AddStep();
            TC_grafcet.SelectedTab = TC_grafcet.TabPages[1];
            PN_grafcet.HorizontalScroll.Value = PN_grafcet.HorizontalScroll.Maximum / 3;
        }
        private void BTN_remove_Click(object sender, EventArgs e)
        {
            try
            {
                RemoveStep();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Step setting error.");

                Console.WriteLine(ex.ToString());
            }
            TC_grafcet.SelectedTab = TC_grafcet.TabPages[1];
        }
        private void LV_step_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Entering a grafcet in the tree makes its path current and clears the step selection,
        /// since step numbers from the old grafcet do not apply.
        /// </summary>
        private void TV_grafcet_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Console.WriteLine("深度:" + e.Node.Level.ToString() + "   索引:" + e.Node.Index.ToString() + " 路徑:" + e.Node.FullPath);
            TV_level = e.Node.Level;
            TV_index = e.Node.Index;
            TV_fullpath = e.Node.FullPath;

            TN_now = e.Node;

            UpdateForm();


            BTN_apply.Enabled = false;
            BTN_remove.Enabled = false;
            focus_number = -1;
            focus_sub_grafcet = -1;
            PN_grafcet.HorizontalScroll.Value = PN_grafcet.HorizontalScroll.Maximum / 3;
        }

        /// <summary>
        /// Reads a JSON file into a new model and resets views, history and selection to the root
        /// grafcet; any failure shows one message.
        /// </summary>
        private void openjsonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //清空所有資料
            try
            {
                TN_stack = new Stack<TreeNode>();
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = false;
                //打開json檔將所有的文字讀到text裡
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    Console.WriteLine(ofd.FileName);
                    LB_filename.Text = "File : " + ofd.FileName;
                    StreamReader sr = new StreamReader(ofd.FileName);
                    string text = "";
                    string line = sr.ReadLine();
                    text += line + "\r\n";

                    // The loop also appends "\r\n" after the final null read, so the text ends
                    // with one extra line break.
                    while (line != null)
                    {
                        line = sr.ReadLine();
                        text += line + "\r\n";
                    }
                    sr.Close();
                    grafcet_graphics = new GrafcetGraphics(PB_grafcet.Width, PB_grafcet.Height, Graphics.FromImage(frame), text);

                    // These calls read the loaded model; UpdateTV must run last because it
                    // replaces grafcet_graphics.
                    UpdatePB(grafcet_graphics.grafcet.step_list);
                    UpdateLV(grafcet_graphics.grafcet.step_list);
                    UpdateTV(grafcet_graphics.grafcet.step_list);

                    // The root is put on the back history so the back button can return to it.
                    TN_stack.Push(TV_grafcet.Nodes[0]);

                    PN_grafcet.HorizontalScroll.Value = PN_grafcet.HorizontalScroll.Maximum / 3;

                    BTN_apply.Enabled = false;
                    BTN_remove.Enabled = false;

                    TV_level = 0;
                    TV_index = 0;
                    TV_fullpath = "Main";
                    focus_number = -1;
                    focus_sub_grafcet = -1;
                }

            }
            catch (Exception)
            {
                MessageBox.Show("File type or json format error.");
            }
        }

        /// <summary>
        /// Writes the model JSON with line breaks added, tracking quotes so commas and braces
        /// inside strings are left untouched.
        /// </summary>
        private void savejsonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TN_stack = new Stack<TreeNode>();
                string text = "";
                string result = "";
                text = grafcet_graphics.grafcet.GrafcetToJson();
                Console.WriteLine(text);
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "JSON(*.json)|*.json|所有檔案|*.*";
                sfd.FileName = "Grafcet";
                sfd.DefaultExt = "json";
                sfd.AddExtension = true;

                if (sfd.ShowDialog() == DialogResult.OK)//若點擊存檔按鈕
                {
                    using (StreamWriter sw = new StreamWriter(sfd.FileName, false))
                    {
                        bool quoted = false;
                        for (int i = 0; i < text.Length; i++)
                        {
                            result += text[i];
                            // A backslash and the character after it are copied as a pair, so an
                            // escaped quote does not toggle the quoted state.
                            if (text[i] == '\\')
                                result += text[++i];
                            else if (text[i] == '"')
                                quoted = !quoted;
                            else if (!quoted && (text[i] == ',' || text[i] == '{' || text[i] == '}'))
                            {
                                // Outside strings, a break and tab follow ",", "{" and "}", and
                                // "{" and "," get a second tab. Example: {"a":1,"b":2} becomes
                                // "{", break, two tabs, "a":1, ",", break, two tabs, "b":2, "}",
                                // break, one tab.
                                result += "\r\n\t";
                                if (text[i] == '{' || text[i] == ',')
                                    result += "\t";
                            }
                        }
                        sw.Write(result);
                        Console.WriteLine(result);
                        sw.Close();
                        BTN_apply.Enabled = false;
                        BTN_remove.Enabled = false;
                        focus_number = -1;
                        focus_sub_grafcet = -1;
                        LB_filename.Text = "File : " + sfd.FileName;
                    }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show("File save error.");
                Console.WriteLine(x.ToString());
            }

        }

        /// <summary>
        /// Starts a blank diagram with a new bitmap at the current, possibly zoomed, picture box
        /// size and the root path selected.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TV_level = 0;
            TV_index = 0;
            TV_fullpath = "Main";
            TN_stack = new Stack<TreeNode>();
            frame.Dispose();
            frame = new Bitmap(PB_grafcet.Width, PB_grafcet.Height);
            grafcet_graphics = new GrafcetGraphics(PB_grafcet.Width, PB_grafcet.Height, Graphics.FromImage(frame));

            UpdateForm();
            UpdateTV(grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath));


            BTN_apply.Enabled = false;
            BTN_remove.Enabled = false;
            focus_number = -1;
            focus_sub_grafcet = -1;

            LB_filename.Text = "File : ";

        }

        /// <summary>
        /// Shared KeyDown handler for the text boxes and the tree: Enter applies the fields only
        /// while a step is chosen (Apply enabled), and Control arms wheel zooming.
        /// </summary>
        private void TB_Number_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && BTN_apply.Enabled)
            {
                try
                {
                    Apply();
                    UpdateForm();
                    PN_grafcet.HorizontalScroll.Value = PN_grafcet.HorizontalScroll.Maximum / 3;
                    TC_grafcet.SelectedTab = TC_grafcet.TabPages[1];
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            if (e.Control)
            {
                ctrl_flag = true;
            }
        }

        /// <summary>
        /// Shared by both type combos, so choosing a value is applied at once when a step is
        /// chosen.
        /// </summary>
        private void CB_step_type_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (BTN_apply.Enabled)
            {
                try
                {
                    Apply();
                    UpdateForm();
                    PN_grafcet.HorizontalScroll.Value = PN_grafcet.HorizontalScroll.Maximum / 3;
                    TC_grafcet.SelectedTab = TC_grafcet.TabPages[1];
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }
        /// <summary>
        /// Hover test: recomputes the layout of the current grafcet, finds the step box or
        /// sub-grafcet label under the pointer and redraws with it highlighted.
        /// </summary>
        private void PB_grafcet_MouseMove(object sender, MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;
            List<Step> sl = grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath);
            GrafcetGraphics temp = new GrafcetGraphics(PB_grafcet.Width, PB_grafcet.Height, Graphics.FromImage(frame), sl);
            try
            {
                temp.ComputeGrafcet();
                focus_number = -1;
                focus_sub_grafcet = -1;
                foreach (var step in temp.grafcet.step_list)
                {
                    if (temp.grafcet.step_input_point.ContainsKey(step.step_number))
                    {
                        // A step box spans 25 px to each side of its input point and 50 px down.
                        // Example: input point (100, 40) covers x 76..124 and y 41..89; the edges
                        // are excluded.
                        int real_X1 = temp.grafcet.step_input_point[step.step_number].X - 25;
                        int real_Y1 = temp.grafcet.step_input_point[step.step_number].Y;
                        if (real_X1 < x && x < real_X1 + 50
                        && real_Y1 < y && y < real_Y1 + 50)
                        {
                            focus_number = step.step_number;
                        }
                    }
                    //子圖模式
                    if (step.step_type == StepType.sub_grafcet && temp.grafcet.step_input_point.ContainsKey(step.step_number))
                    {
                        // The sub-grafcet label box spans from 50 to 250 px to the right of the
                        // input point, 50 px tall.
                        int real_X2 = temp.grafcet.step_input_point[step.step_number].X + 50;
                        int real_Y2 = temp.grafcet.step_input_point[step.step_number].Y;
                        if (real_X2 < x && x < real_X2 + 200
                            && real_Y2 < y && y < real_Y2 + 50)
                        {
                            focus_sub_grafcet = step.step_number;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Only the scratch renderer's Graphics is released; the redraw below draws with the
            // focus values just found.
            temp.graphics.Dispose();

            UpdatePB(grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath));
        }

        /// <summary>
        /// XButton1 (mouse back button) goes up the history; any other button selects the step
        /// under the pointer in the list, or enters the sub-grafcet whose label was clicked.
        /// </summary>
        private void PB_grafcet_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.XButton1)
            {
                try
                {
                    TC_grafcet.SelectedIndex = 0;
                    TN_stack_pop_flag = true;
                    // Popping an empty history throws, which is caught and logged so nothing
                    // changes.
                    TreeNode temp_node = TN_stack.Pop();
                    TV_grafcet.SelectedNode = temp_node;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                TN_stack_pop_flag = false;
                return;
            }

            int x = e.X;
            int y = e.Y;
            List<Step> sl = grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath);
            GrafcetGraphics temp = new GrafcetGraphics(PB_grafcet.Width, PB_grafcet.Height, Graphics.FromImage(frame), sl);

            try
            {
                temp.ComputeGrafcet();
                focus_number = -1;
                // Counts the sub_grafcet steps seen so far, matching the order in which
                // NodeRecursion added child tree nodes, so the count indexes TN_now.Nodes.
                int flag = 0;
                foreach (var step in temp.grafcet.step_list)
                {
                    if (temp.grafcet.step_input_point.ContainsKey(step.step_number))
                    {
                        int real_X1 = temp.grafcet.step_input_point[step.step_number].X - 25;
                        int real_Y1 = temp.grafcet.step_input_point[step.step_number].Y;
                        if (real_X1 < x && x < real_X1 + 50
                        && real_Y1 < y && y < real_Y1 + 50)
                        {
                            TC_grafcet.SelectedIndex = 1;
                            // Selecting the row fires LV_step_ItemSelectionChanged, which loads
                            // the fields and enables Apply and Remove.
                            for (int i = 0; i < LV_step.Items.Count; i++)
                            {
                                if (i == step.step_number % 10)
                                {
                                    LV_step.Items[i].Focused = true;
                                    LV_step.Items[i].Selected = true;

                                }
                                else
                                {
                                    LV_step.Items[i].Focused = false;
                                    LV_step.Items[i].Selected = false;
                                }
                            }
                        }
                        //子圖模式
                        if (step.step_type == StepType.sub_grafcet)
                        {
                            if (temp.grafcet.step_input_point.ContainsKey(step.step_number))
                            {
                                int real_X2 = temp.grafcet.step_input_point[step.step_number].X + 50;
                                int real_Y2 = temp.grafcet.step_input_point[step.step_number].Y;
                                if (real_X2 < x && x < real_X2 + 200
                                    && real_Y2 < y && y < real_Y2 + 50)
                                {
                                    TC_grafcet.SelectedIndex = 0;
                                    select_from_mouse = true;
                                    // Selecting the child node fires BeforeSelect (history push)
                                    // and AfterSelect (switch to that grafcet).
                                    TV_grafcet.SelectedNode = TN_now.Nodes[flag];
                                    select_from_mouse = false;
                                }
                            }
                            flag++;

                        }
                    }
                }
            }
            catch (Exception)
            {
            }



        }

        /// <summary>
        /// Makes the focused row the chosen step: it sets the highlight, fills the fields and
        /// enables Apply and Remove; with no focused row the exception is ignored.
        /// </summary>
        private void LV_step_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                int index = LV_step.FocusedItem.Index;
                Console.WriteLine("index:" + index.ToString());
                List<Step> sl = grafcet_graphics.grafcet.SelectStepListAdvance(TV_fullpath);
                focus_number = sl[index].step_number;

                UpdatePB(sl);
                UpdateLB(index, sl);
                BTN_apply.Enabled = true;
                BTN_remove.Enabled = true;
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Writes the current bitmap to the chosen file; the empty StreamWriter block first creates
        /// or empties that file.
        /// </summary>
        private void saveAspngToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "png(*.png)|*.png|所有檔案|*.*";
            sfd.FileName = "Grafcet";
            sfd.DefaultExt = "png";
            sfd.AddExtension = true;

            if (sfd.ShowDialog() == DialogResult.OK)//若點擊存檔按鈕
            {
                using (StreamWriter sw = new StreamWriter(sfd.FileName))
                {

                }
                frame.Save(sfd.FileName);
            }
        }

        /// <summary>
        /// A new form is built on each click only to read its Name; if one with that name is open
        /// it is brought forward and the new one is not shown.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form_help form_Help = new Form_help();
            if (Application.OpenForms[form_Help.Name] == null)
            {
                form_Help.Show();
            }
            else
            {
                Application.OpenForms[form_Help.Name].Focus();
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form_about form_about = new Form_about();
            if (Application.OpenForms[form_about.Name] == null)
            {
                form_about.Show();
            }
            else
            {
                Application.OpenForms[form_about.Name].Focus();
            }

        }

        /// <summary>
        /// Builds a C file by joining generated sections in a fixed order; variables come from the
        /// main step list and the rest from every GrafcetNode. Errors are only logged.
        /// </summary>
        private void exportCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string text = "";
            List<Step> sl = grafcet_graphics.grafcet.SelectStepList(0, 0);
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "c(*.c)|*.c|所有檔案|*.*";
            sfd.FileName = "Grafcet";
            sfd.DefaultExt = "c";
            sfd.AddExtension = true;

            try
            {
                if (sfd.ShowDialog() == DialogResult.OK)//若點擊存檔按鈕
                {
                    using (StreamWriter sw = new StreamWriter(sfd.FileName))
                    {
                        text += CodeConvert.C.GetHeader();
                        text += CodeConvert.C.GetVariable(sl);
                        text += CodeConvert.C.GetFunctionDefine(grafcet_graphics.grafcet.grafcet_node_list);
                        text += CodeConvert.C.GetMain(grafcet_graphics.grafcet.grafcet_node_list);
                        text += CodeConvert.C.GetGrafcet(grafcet_graphics.grafcet.grafcet_node_list);
                        text += CodeConvert.C.GetDatapath(grafcet_graphics.grafcet.grafcet_node_list);
                        text += CodeConvert.C.GetAction(grafcet_graphics.grafcet.grafcet_node_list);
                        sw.Write(text);
                        Console.WriteLine(text);
                        sw.Close();
                    }
                }
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }
        }

        private void Form_Grafcet_MouseClick(object sender, MouseEventArgs e)
        {
            Console.WriteLine("key press : " + e.Button);
        }

        private void PB_grafcet_MouseClick(object sender, MouseEventArgs e)
        {
            Console.WriteLine("key press : " + e.Button);
        }

        /// <summary>
        /// Records where navigation came from before the tree changes selection, except when the
        /// change is itself a back step.
        /// </summary>
        private void TV_grafcet_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (!TN_stack_pop_flag)
                TN_stack.Push(e.Node.Parent);
        }

        /// <summary>
        /// Ctrl plus wheel zooms by resizing the picture box by the wheel delta in both directions,
        /// but only while it stays larger than its panel. Example: 3840x2160 with delta -120
        /// becomes 3720x2040.
        /// </summary>
        private void PB_grafcet_MouseWheel(object sender, MouseEventArgs e)
        {
            if (PB_grafcet.Width + e.Delta > PN_grafcet.Width
                && PB_grafcet.Height + e.Delta > PN_grafcet.Height
                && ctrl_flag)
            {
                PB_grafcet.Width += e.Delta;
                PB_grafcet.Height += e.Delta;
                PN_grafcet.HorizontalScroll.Value = PN_grafcet.HorizontalScroll.Maximum / 3;
                PN_grafcet.VerticalScroll.Value = PN_grafcet.VerticalScroll.Minimum;
            }
        }

        private void PB_grafcet_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Console.WriteLine(e.Control);
        }

        /// <summary>
        /// Any key release in the shared controls ends Control zoom mode.
        /// </summary>
        private void TB_Number_KeyUp(object sender, KeyEventArgs e)
        {
            ctrl_flag = false;
        }

        /// <summary>
        /// Builds a VHDL file from the main step list only: header, entity and architecture in that
        /// order.
        /// </summary>
        private void exportvhdlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string text = "";
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "vhd(*.vhdl)|*.vhd|所有檔案|*.*";
            sfd.FileName = "Grafcet";
            sfd.DefaultExt = "vhd";
            sfd.AddExtension = true;

            try
            {
                if (sfd.ShowDialog() == DialogResult.OK)//若點擊存檔按鈕
                {
                    using (StreamWriter sw = new StreamWriter(sfd.FileName))
                    {
                        List<Step> sl = grafcet_graphics.grafcet.SelectStepList(0, 0);
                        text += CodeConvert.VHDL.GetHeader();
                        text += CodeConvert.VHDL.GetEntity(sl);
                        text += CodeConvert.VHDL.GetArchitecture(sl);
                        sw.Write(text);
                        Console.WriteLine(text);
                        sw.Close();
                    }
                }
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Opens the VHDL project form on the main step list, or brings an open one forward.
        /// </summary>
        private void exportVHDLProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Step> sl = grafcet_graphics.grafcet.SelectStepList(0, 0);
            Form_VHDL form_VHDL = new Form_VHDL(sl);
            if (Application.OpenForms[form_VHDL.Name] == null)
            {
                form_VHDL.Show();
            }
            else
            {
                Application.OpenForms[form_VHDL.Name].Focus();
            }
        }

        /// <summary>
        /// Wraps the generated Python sections in a class named Main and a main guard that
        /// instantiates it.
        /// </summary>
        private void exportPythonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string text = "";
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "py(*.py)|*.py|所有檔案|*.*";
            sfd.FileName = "Grafcet";
            sfd.DefaultExt = "py";
            sfd.AddExtension = true;

            try
            {
                if (sfd.ShowDialog() == DialogResult.OK)//若點擊存檔按鈕
                {
                    using (StreamWriter sw = new StreamWriter(sfd.FileName))
                    {
                        List<Step> sl = grafcet_graphics.grafcet.SelectStepList(0, 0);
                        text += "class Main():\n";
                        text += "\tdef __init__(self):\n";
                        text += CodeConvert.Python.GetVariable(sl);
                        text += CodeConvert.Python.GetMain(grafcet_graphics.grafcet.grafcet_node_list);
                        text += CodeConvert.Python.GetGrafcet(grafcet_graphics.grafcet.grafcet_node_list);
                        text += CodeConvert.Python.GetDatapath(grafcet_graphics.grafcet.grafcet_node_list);
                        text += CodeConvert.Python.GetAction(grafcet_graphics.grafcet.grafcet_node_list);
                        text += "if __name__ == '__main__':\n";
                        text += "\tMain()";
                        sw.Write(text);
                        Console.WriteLine(text);
                        sw.Close();
                    }
                }
            }
            catch (Exception x)
            {
                Console.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Disposes designer-owned components, then the form and its controls through the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the 3840x2160 picture box sits in an auto-scroll panel, the step
        /// editor and tabs fill the right column, and one KeyDown/KeyUp pair and one combo handler
        /// are shared across several controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Grafcet));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openjsonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.savejsonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAspngToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportvhdlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportVHDLProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PN_grafcet = new System.Windows.Forms.Panel();
            this.PB_grafcet = new System.Windows.Forms.PictureBox();
            this.PN_tree_Grafcet = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.BTN_remove = new System.Windows.Forms.Button();
            this.BTN_add = new System.Windows.Forms.Button();
            this.BTN_apply = new System.Windows.Forms.Button();
            this.TC_grafcet = new System.Windows.Forms.TabControl();
            this.TP_grafcet = new System.Windows.Forms.TabPage();
            this.TV_grafcet = new System.Windows.Forms.TreeView();
            this.TP_step = new System.Windows.Forms.TabPage();
            this.LV_step = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CB_output_type = new System.Windows.Forms.ComboBox();
            this.TB_Number = new System.Windows.Forms.TextBox();
            this.CB_step_type = new System.Windows.Forms.ComboBox();
            this.TB_action = new System.Windows.Forms.TextBox();
            this.TB_condition = new System.Windows.Forms.TextBox();
            this.TB_output_number = new System.Windows.Forms.TextBox();
            this.TLP_main = new System.Windows.Forms.TableLayoutPanel();
            this.PN_Information = new System.Windows.Forms.Panel();
            this.LB_filename = new System.Windows.Forms.Label();
            this.exportPythonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.PN_grafcet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_grafcet)).BeginInit();
            this.PN_tree_Grafcet.SuspendLayout();
            this.TC_grafcet.SuspendLayout();
            this.TP_grafcet.SuspendLayout();
            this.TP_step.SuspendLayout();
            this.TLP_main.SuspendLayout();
            this.PN_Information.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1584, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openjsonToolStripMenuItem,
            this.savejsonToolStripMenuItem,
            this.saveAspngToolStripMenuItem,
            this.exportCToolStripMenuItem,
            this.exportvhdlToolStripMenuItem,
            this.exportVHDLProjectToolStripMenuItem,
            this.exportPythonToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(38, 20);
            this.fileToolStripMenuItem.Text = "FIle";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openjsonToolStripMenuItem
            // 
            this.openjsonToolStripMenuItem.Name = "openjsonToolStripMenuItem";
            this.openjsonToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.openjsonToolStripMenuItem.Text = "Open .json";
            this.openjsonToolStripMenuItem.Click += new System.EventHandler(this.openjsonToolStripMenuItem_Click);
            // 
            // savejsonToolStripMenuItem
            // 
            this.savejsonToolStripMenuItem.Name = "savejsonToolStripMenuItem";
            this.savejsonToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.savejsonToolStripMenuItem.Text = "Save as .json";
            this.savejsonToolStripMenuItem.Click += new System.EventHandler(this.savejsonToolStripMenuItem_Click);
            // 
            // saveAspngToolStripMenuItem
            // 
            this.saveAspngToolStripMenuItem.Name = "saveAspngToolStripMenuItem";
            this.saveAspngToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.saveAspngToolStripMenuItem.Text = "Save as .png";
            this.saveAspngToolStripMenuItem.Click += new System.EventHandler(this.saveAspngToolStripMenuItem_Click);
            // 
            // exportCToolStripMenuItem
            // 
            this.exportCToolStripMenuItem.Name = "exportCToolStripMenuItem";
            this.exportCToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.exportCToolStripMenuItem.Text = "Export .C";
            this.exportCToolStripMenuItem.Click += new System.EventHandler(this.exportCToolStripMenuItem_Click);
            // 
            // exportvhdlToolStripMenuItem
            // 
            this.exportvhdlToolStripMenuItem.Name = "exportvhdlToolStripMenuItem";
            this.exportvhdlToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.exportvhdlToolStripMenuItem.Text = "Export .vhd";
            this.exportvhdlToolStripMenuItem.Click += new System.EventHandler(this.exportvhdlToolStripMenuItem_Click);
            // 
            // exportVHDLProjectToolStripMenuItem
            // 
            this.exportVHDLProjectToolStripMenuItem.Name = "exportVHDLProjectToolStripMenuItem";
            this.exportVHDLProjectToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.exportVHDLProjectToolStripMenuItem.Text = "Export VHDL Project";
            this.exportVHDLProjectToolStripMenuItem.Click += new System.EventHandler(this.exportVHDLProjectToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // PN_grafcet
            // 
            this.PN_grafcet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PN_grafcet.AutoScroll = true;
            this.PN_grafcet.Controls.Add(this.PB_grafcet);
            this.PN_grafcet.Location = new System.Drawing.Point(3, 3);
            this.PN_grafcet.Name = "PN_grafcet";
            this.PN_grafcet.Size = new System.Drawing.Size(1251, 694);
            this.PN_grafcet.TabIndex = 0;
            // 
            // PB_grafcet
            // 
            this.PB_grafcet.BackColor = System.Drawing.Color.White;
            this.PB_grafcet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PB_grafcet.Location = new System.Drawing.Point(0, 0);
            this.PB_grafcet.Name = "PB_grafcet";
            this.PB_grafcet.Size = new System.Drawing.Size(3840, 2160);
            this.PB_grafcet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PB_grafcet.TabIndex = 0;
            this.PB_grafcet.TabStop = false;
            this.PB_grafcet.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PB_grafcet_MouseClick);
            this.PB_grafcet.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PB_grafcet_MouseDown);
            this.PB_grafcet.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PB_grafcet_MouseMove);
            this.PB_grafcet.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.PB_grafcet_MouseWheel);
            this.PB_grafcet.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.PB_grafcet_PreviewKeyDown);
            // 
            // PN_tree_Grafcet
            // 
            this.PN_tree_Grafcet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PN_tree_Grafcet.AutoScroll = true;
            this.PN_tree_Grafcet.Controls.Add(this.label11);
            this.PN_tree_Grafcet.Controls.Add(this.label12);
            this.PN_tree_Grafcet.Controls.Add(this.label10);
            this.PN_tree_Grafcet.Controls.Add(this.label4);
            this.PN_tree_Grafcet.Controls.Add(this.BTN_remove);
            this.PN_tree_Grafcet.Controls.Add(this.BTN_add);
            this.PN_tree_Grafcet.Controls.Add(this.BTN_apply);
            this.PN_tree_Grafcet.Controls.Add(this.TC_grafcet);
            this.PN_tree_Grafcet.Controls.Add(this.label7);
            this.PN_tree_Grafcet.Controls.Add(this.label8);
            this.PN_tree_Grafcet.Controls.Add(this.label9);
            this.PN_tree_Grafcet.Controls.Add(this.label6);
            this.PN_tree_Grafcet.Controls.Add(this.label5);
            this.PN_tree_Grafcet.Controls.Add(this.label3);
            this.PN_tree_Grafcet.Controls.Add(this.label2);
            this.PN_tree_Grafcet.Controls.Add(this.label1);
            this.PN_tree_Grafcet.Controls.Add(this.CB_output_type);
            this.PN_tree_Grafcet.Controls.Add(this.TB_Number);
            this.PN_tree_Grafcet.Controls.Add(this.CB_step_type);
            this.PN_tree_Grafcet.Controls.Add(this.TB_action);
            this.PN_tree_Grafcet.Controls.Add(this.TB_condition);
            this.PN_tree_Grafcet.Controls.Add(this.TB_output_number);
            this.PN_tree_Grafcet.Location = new System.Drawing.Point(1260, 3);
            this.PN_tree_Grafcet.Name = "PN_tree_Grafcet";
            this.PN_tree_Grafcet.Size = new System.Drawing.Size(309, 694);
            this.PN_tree_Grafcet.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.SystemColors.Control;
            this.label11.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(291, 259);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(14, 19);
            this.label11.TabIndex = 21;
            this.label11.Text = "]";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.SystemColors.Control;
            this.label12.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label12.Location = new System.Drawing.Point(127, 259);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 19);
            this.label12.TabIndex = 20;
            this.label12.Text = "[";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.SystemColors.Control;
            this.label10.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(292, 301);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(14, 19);
            this.label10.TabIndex = 19;
            this.label10.Text = "]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            this.label4.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(127, 301);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 19);
            this.label4.TabIndex = 18;
            this.label4.Text = "[";
            // 
            // BTN_remove
            // 
            this.BTN_remove.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_remove.Location = new System.Drawing.Point(224, 13);
            this.BTN_remove.Name = "BTN_remove";
            this.BTN_remove.Size = new System.Drawing.Size(72, 28);
            this.BTN_remove.TabIndex = 17;
            this.BTN_remove.Text = "Remove";
            this.BTN_remove.UseVisualStyleBackColor = true;
            this.BTN_remove.Click += new System.EventHandler(this.BTN_remove_Click);
            // 
            // BTN_add
            // 
            this.BTN_add.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_add.Location = new System.Drawing.Point(147, 13);
            this.BTN_add.Name = "BTN_add";
            this.BTN_add.Size = new System.Drawing.Size(58, 28);
            this.BTN_add.TabIndex = 16;
            this.BTN_add.Text = "Add";
            this.BTN_add.UseVisualStyleBackColor = true;
            this.BTN_add.Click += new System.EventHandler(this.BTN_add_Click);
            // 
            // BTN_apply
            // 
            this.BTN_apply.Enabled = false;
            this.BTN_apply.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_apply.Location = new System.Drawing.Point(74, 13);
            this.BTN_apply.Name = "BTN_apply";
            this.BTN_apply.Size = new System.Drawing.Size(58, 28);
            this.BTN_apply.TabIndex = 15;
            this.BTN_apply.Text = "Apply";
            this.BTN_apply.UseVisualStyleBackColor = true;
            this.BTN_apply.Click += new System.EventHandler(this.BTN_apply_Click);
            // 
            // TC_grafcet
            // 
            this.TC_grafcet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TC_grafcet.Controls.Add(this.TP_grafcet);
            this.TC_grafcet.Controls.Add(this.TP_step);
            this.TC_grafcet.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TC_grafcet.ItemSize = new System.Drawing.Size(100, 20);
            this.TC_grafcet.Location = new System.Drawing.Point(3, 331);
            this.TC_grafcet.Name = "TC_grafcet";
            this.TC_grafcet.Padding = new System.Drawing.Point(6, 2);
            this.TC_grafcet.SelectedIndex = 0;
            this.TC_grafcet.Size = new System.Drawing.Size(309, 366);
            this.TC_grafcet.TabIndex = 3;
            // 
            // TP_grafcet
            // 
            this.TP_grafcet.Controls.Add(this.TV_grafcet);
            this.TP_grafcet.Font = new System.Drawing.Font("Times New Roman", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TP_grafcet.Location = new System.Drawing.Point(4, 24);
            this.TP_grafcet.Name = "TP_grafcet";
            this.TP_grafcet.Padding = new System.Windows.Forms.Padding(3);
            this.TP_grafcet.Size = new System.Drawing.Size(301, 338);
            this.TP_grafcet.TabIndex = 0;
            this.TP_grafcet.Text = "Grafcet";
            this.TP_grafcet.UseVisualStyleBackColor = true;
            // 
            // TV_grafcet
            // 
            this.TV_grafcet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TV_grafcet.Font = new System.Drawing.Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TV_grafcet.Location = new System.Drawing.Point(0, 0);
            this.TV_grafcet.Name = "TV_grafcet";
            this.TV_grafcet.Size = new System.Drawing.Size(302, 337);
            this.TV_grafcet.TabIndex = 2;
            this.TV_grafcet.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TV_grafcet_BeforeSelect);
            this.TV_grafcet.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV_grafcet_AfterSelect);
            this.TV_grafcet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyDown);
            this.TV_grafcet.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyUp);
            // 
            // TP_step
            // 
            this.TP_step.Controls.Add(this.LV_step);
            this.TP_step.Location = new System.Drawing.Point(4, 24);
            this.TP_step.Name = "TP_step";
            this.TP_step.Padding = new System.Windows.Forms.Padding(3);
            this.TP_step.Size = new System.Drawing.Size(301, 338);
            this.TP_step.TabIndex = 1;
            this.TP_step.Text = "Step List";
            this.TP_step.UseVisualStyleBackColor = true;
            // 
            // LV_step
            // 
            this.LV_step.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LV_step.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.LV_step.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LV_step.FullRowSelect = true;
            this.LV_step.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LV_step.HideSelection = false;
            this.LV_step.Location = new System.Drawing.Point(0, 0);
            this.LV_step.Name = "LV_step";
            this.LV_step.Size = new System.Drawing.Size(308, 340);
            this.LV_step.TabIndex = 0;
            this.LV_step.UseCompatibleStateImageBehavior = false;
            this.LV_step.View = System.Windows.Forms.View.Details;
            this.LV_step.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.LV_step_ItemSelectionChanged);
            this.LV_step.SelectedIndexChanged += new System.EventHandler(this.LV_step_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Number";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Action";
            this.columnHeader2.Width = 240;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.SystemColors.Control;
            this.label7.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(17, 301);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 19);
            this.label7.TabIndex = 14;
            this.label7.Text = "Condition";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(16, 259);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(105, 19);
            this.label8.TabIndex = 13;
            this.label8.Text = "Output Number";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.SystemColors.Control;
            this.label9.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(17, 213);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(85, 19);
            this.label9.TabIndex = 12;
            this.label9.Text = "Output Type";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.SystemColors.Control;
            this.label6.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(17, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 19);
            this.label6.TabIndex = 11;
            this.label6.Text = "Action";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.SystemColors.Control;
            this.label5.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(17, 92);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 19);
            this.label5.TabIndex = 10;
            this.label5.Text = "Type";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(17, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 19);
            this.label3.TabIndex = 8;
            this.label3.Text = "Number";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.label2.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(17, 175);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 19);
            this.label2.TabIndex = 7;
            this.label2.Text = "Link";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.label1.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 19);
            this.label1.TabIndex = 6;
            this.label1.Text = "Step";
            // 
            // CB_output_type
            // 
            this.CB_output_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_output_type.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CB_output_type.FormattingEnabled = true;
            this.CB_output_type.Items.AddRange(new object[] {
            "track",
            "divergence_and",
            "convergence_and",
            "divergence_or",
            "convergence_or",
            "none"});
            this.CB_output_type.Location = new System.Drawing.Point(147, 213);
            this.CB_output_type.Name = "CB_output_type";
            this.CB_output_type.Size = new System.Drawing.Size(142, 27);
            this.CB_output_type.TabIndex = 5;
            this.CB_output_type.SelectionChangeCommitted += new System.EventHandler(this.CB_step_type_SelectionChangeCommitted);
            // 
            // TB_Number
            // 
            this.TB_Number.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_Number.Location = new System.Drawing.Point(147, 52);
            this.TB_Number.Name = "TB_Number";
            this.TB_Number.Size = new System.Drawing.Size(142, 26);
            this.TB_Number.TabIndex = 0;
            this.TB_Number.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyDown);
            this.TB_Number.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyUp);
            // 
            // CB_step_type
            // 
            this.CB_step_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_step_type.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CB_step_type.FormattingEnabled = true;
            this.CB_step_type.Items.AddRange(new object[] {
            "initial",
            "normal",
            "sub_grafcet"});
            this.CB_step_type.Location = new System.Drawing.Point(147, 92);
            this.CB_step_type.Name = "CB_step_type";
            this.CB_step_type.Size = new System.Drawing.Size(142, 27);
            this.CB_step_type.TabIndex = 4;
            this.CB_step_type.SelectionChangeCommitted += new System.EventHandler(this.CB_step_type_SelectionChangeCommitted);
            // 
            // TB_action
            // 
            this.TB_action.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_action.Location = new System.Drawing.Point(147, 133);
            this.TB_action.Name = "TB_action";
            this.TB_action.Size = new System.Drawing.Size(142, 26);
            this.TB_action.TabIndex = 1;
            this.TB_action.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyDown);
            this.TB_action.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyUp);
            // 
            // TB_condition
            // 
            this.TB_condition.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_condition.Location = new System.Drawing.Point(147, 298);
            this.TB_condition.Name = "TB_condition";
            this.TB_condition.Size = new System.Drawing.Size(142, 26);
            this.TB_condition.TabIndex = 3;
            this.TB_condition.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyDown);
            this.TB_condition.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyUp);
            // 
            // TB_output_number
            // 
            this.TB_output_number.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_output_number.Location = new System.Drawing.Point(147, 256);
            this.TB_output_number.Name = "TB_output_number";
            this.TB_output_number.Size = new System.Drawing.Size(142, 26);
            this.TB_output_number.TabIndex = 2;
            this.TB_output_number.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyDown);
            this.TB_output_number.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_Number_KeyUp);
            // 
            // TLP_main
            // 
            this.TLP_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TLP_main.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TLP_main.ColumnCount = 2;
            this.TLP_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.TLP_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.TLP_main.Controls.Add(this.PN_tree_Grafcet, 1, 0);
            this.TLP_main.Controls.Add(this.PN_grafcet, 0, 0);
            this.TLP_main.Location = new System.Drawing.Point(0, 27);
            this.TLP_main.Name = "TLP_main";
            this.TLP_main.RowCount = 2;
            this.TLP_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TLP_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.TLP_main.Size = new System.Drawing.Size(1572, 700);
            this.TLP_main.TabIndex = 4;
            // 
            // PN_Information
            // 
            this.PN_Information.Controls.Add(this.LB_filename);
            this.PN_Information.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PN_Information.Location = new System.Drawing.Point(0, 731);
            this.PN_Information.Name = "PN_Information";
            this.PN_Information.Size = new System.Drawing.Size(1584, 25);
            this.PN_Information.TabIndex = 5;
            // 
            // LB_filename
            // 
            this.LB_filename.AutoSize = true;
            this.LB_filename.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LB_filename.Location = new System.Drawing.Point(3, 4);
            this.LB_filename.Name = "LB_filename";
            this.LB_filename.Size = new System.Drawing.Size(40, 17);
            this.LB_filename.TabIndex = 0;
            this.LB_filename.Text = "File : ";
            // 
            // exportPythonToolStripMenuItem
            // 
            this.exportPythonToolStripMenuItem.Name = "exportPythonToolStripMenuItem";
            this.exportPythonToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.exportPythonToolStripMenuItem.Text = "Export Python";
            this.exportPythonToolStripMenuItem.Click += new System.EventHandler(this.exportPythonToolStripMenuItem_Click);
            // 
            // Form_Grafcet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1584, 756);
            this.Controls.Add(this.PN_Information);
            this.Controls.Add(this.TLP_main);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form_Grafcet";
            this.Text = "IXVIVAN Grafcet Design";
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Form_Grafcet_MouseClick);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.PN_grafcet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PB_grafcet)).EndInit();
            this.PN_tree_Grafcet.ResumeLayout(false);
            this.PN_tree_Grafcet.PerformLayout();
            this.TC_grafcet.ResumeLayout(false);
            this.TP_grafcet.ResumeLayout(false);
            this.TP_step.ResumeLayout(false);
            this.TLP_main.ResumeLayout(false);
            this.PN_Information.ResumeLayout(false);
            this.PN_Information.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
