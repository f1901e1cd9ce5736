/*
 * Helpers that drive the grafcet editor the way a user would. They read private fields and call
 * event handlers through reflection, with a null sender. They answer file dialogs and message
 * boxes with a Windows Forms timer that polls the open windows. They also build the JSON charts
 * the tests load. An answer has to be set up before the handler that shows its window runs,
 * because the timer looks for that window only after it appears. Parallel test runs are turned off
 * because tests share Application.OpenForms, the static Message and the one temp folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Grafcet_Design;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Grafcet_design_v4.Tests
{
    // Drives the program's windows as a user does: their own handlers, controls and file dialogs.
    static class Ui
    {
        /// <summary>
        /// Finds public and private instance members only, so static fields or handlers are not
        /// found this way.
        /// </summary>
        const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt name ends in a
        /// NullReferenceException. A field of another type ends in an InvalidCastException.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        /// <summary>
        /// Calls the handler as Windows Forms would: with sender null, and with e set to
        /// EventArgs.Empty when none is given. Anything the handler throws arrives wrapped in a
        /// TargetInvocationException.
        /// </summary>
        public static void Call(object owner, string handler, EventArgs e = null)
        {
            owner.GetType().GetMethod(handler, Members).Invoke(owner, new object[] { null, e ?? EventArgs.Empty });
        }

        // Acts on the next shown window of that kind.
        static void Next(string kind, Action<Form> act)
        {
            // A Windows Forms timer, so its ticks run on the UI thread, and only while a message
            // loop is pumping.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The window is matched by its type name. It also has to be visible and have an
                // AcceptButton, so a window that is only half set up is skipped until a later
                // tick. If no such window ever appears, the timer keeps polling.
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == kind && f.Visible && f.AcceptButton != null);
                if (window == null)
                    return;
                // Stopped before acting, so that a tick arriving while act runs cannot act on the
                // same window a second time.
                timer.Stop();
                act(window);
            };
            timer.Start();
        }

        // Types path into the next file dialog and presses its Save or Open button.
        public static void Answer(string path)
        {
            Next("DialogForm", dialog =>
            {
                // Relies on the dialog's focused control being its path field.
                dialog.ActiveControl.Text = path;
                dialog.AcceptButton.PerformClick();
            });
        }

        // The text of the last message box that Dismiss closed.
        public static string Message;

        /// <summary>
        /// Clears Message first, so a test can tell that no box was found and closed after this
        /// call.
        /// </summary>
        public static void Dismiss()
        {
            Message = null;
            Next("MessageBoxForm", box =>
            {
                // Reads the box's private msgbox_text field before closing it.
                Message = (string)box.GetType().GetField("msgbox_text", Members).GetValue(box);
                box.Close();
            });
        }

        /// <summary>
        /// Every test writes into one fixed subfolder of the temp path. CreateDirectory does
        /// nothing when the folder already exists, and a name used twice gives the same path.
        /// </summary>
        public static string Temp(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "grafcet_tests");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// Shown without blocking, so the test can go on; the caller disposes the form.
        /// </summary>
        public static Form_Grafcet Start()
        {
            Form_Grafcet form = new Form_Grafcet();
            form.Show();
            return form;
        }

        public static Form_Grafcet Open(string json)
        {
            Form_Grafcet form = Start();
            // Every Open writes the same file, "opened.json", and overwrites the chart of any
            // earlier test.
            string path = Temp("opened.json");
            File.WriteAllText(path, json);
            // The answer is set up before the handler runs, so it is waiting when the open dialog
            // appears.
            Answer(path);
            Call(form, "openjsonToolStripMenuItem_Click");
            return form;
        }

        // Runs a File menu item that asks where to write, and answers with a new file.
        public static string Save(Form_Grafcet form, string handler, string name)
        {
            string path = Temp(name);
            // Removes any file left from an earlier run, so a file that exists afterwards was
            // written by this handler. File.Delete does not fail when the file is missing.
            File.Delete(path);
            Answer(path);
            Call(form, handler);
            return path;
        }

        public static List<Step> Steps(Form_Grafcet form)
        {
            // Returns the steps of the grafcet at the tree path the form holds in TV_fullpath.
            return form.grafcet_graphics.grafcet.SelectStepListAdvance(form.TV_fullpath);
        }

        public static string Listed(Form_Grafcet form)
        {
            // Joins each row as text and second column. A row "3" whose second column is "right"
            // gives "3:right", and rows are separated by spaces.
            return string.Join(" ", Field<ListView>(form, "LV_step").Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text));
        }

        public static string Links(Form_Grafcet form)
        {
            // A step 4 with output links 5 and 6 gives "4>5,6".
            return string.Join(" ", Steps(form).Select(s => s.step_number + ">" + string.Join(",", s.link_output_number)));
        }

        public static void Select(Form_Grafcet form, int row)
        {
            ListView list = Field<ListView>(form, "LV_step");
            // Sets both focus and selection on the row.
            list.Items[row].Focused = true;
            list.Items[row].Selected = true;
        }

        public static TreeNode Node(Form_Grafcet form, string path)
        {
            // First throws when no node has that path. FullPath joins node texts with the tree's
            // path separator.
            return All(Field<TreeView>(form, "TV_grafcet").Nodes).First(n => n.FullPath == path);
        }

        /// <summary>
        /// Walks the tree depth first, yielding each parent before its children.
        /// </summary>
        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                    yield return child;
            }
        }

        // Where the form draws a step's box, as the mouse finds it.
        public static Point StepBox(Form_Grafcet form, int number)
        {
            PictureBox picture = Field<PictureBox>(form, "PB_grafcet");
            // Lays out a second copy of the current steps at the picture box's size. The 1×1
            // bitmap only supplies a Graphics to measure with. The point is looked up by step
            // number.
            GrafcetGraphics g = new GrafcetGraphics(picture.Width, picture.Height, Graphics.FromImage(new Bitmap(1, 1)), Steps(form));
            g.ComputeGrafcet();
            return g.grafcet.step_input_point[number];
        }

        // A dark pixel near (x, y): a line is drawn there.
        public static bool Inked(Bitmap image, int x, int y)
        {
            // Checks the 3×3 pixels around (x, y); a brightness below 0.5 counts as ink. The point
            // must stay at least one pixel inside the image, or GetPixel throws.
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                    if (image.GetPixel(x + dx, y + dy).GetBrightness() < 0.5)
                        return true;
            return false;
        }

        /// <summary>
        /// Writes one step as a JSON object. outputs, inputs, conditions and sub are pasted in as
        /// they are, so they must already be list contents, such as "2,3" or "\"c\",\"d\"".
        /// LinkInputType is always empty.
        /// </summary>
        static string S(int n, string type, string action, string link, string outputs, string inputs, string conditions, string sub = "")
        {
            return "{\"StepNumber\":" + n + ",\"StepType\":\"" + type + "\",\"StepAction\":\"" + action + "\",\"LinkInputType\":[]," +
                "\"LinkOutputType\":\"" + link + "\",\"LinkInputNumber\":[" + inputs + "],\"LinkOutputNumber\":[" + outputs + "]," +
                "\"Condition\":[" + conditions + "],\"SubGrafcet\":[" + sub + "]}";
        }

        // Every link type, and a sub-grafcet (step 7) of two steps.
        public static readonly string Chart = "[" + string.Join(",",
            S(0, "initial", "init", "track", "1", "7", "\"start\""),
            S(1, "normal", "fork", "divergence_and", "2,3", "0", "\"a\""),
            S(2, "normal", "left", "convergence_and", "4", "1", "\"b\""),
            S(3, "normal", "right", "convergence_and", "4", "1", "\"b\""),
            S(4, "normal", "choose", "divergence_or", "5,6", "2,3", "\"c\",\"d\""),
            S(5, "normal", "one", "convergence_or", "7", "4", "\"e\""),
            S(6, "normal", "two", "convergence_or", "7", "4", "\"f\""),
            S(7, "sub_grafcet", "sub7", "track", "0", "5,6", "\"g\"",
                S(70, "initial", "s70", "track", "71", "71", "\"h\"") + "," + S(71, "normal", "s71", "track", "70", "70", "\"i\""))) + "]";

        // Main holds sub-grafcet outer (step 1), outer holds sub-grafcet inner (step 11).
        public static readonly string Nested = "[" + string.Join(",",
            S(0, "initial", "init", "track", "1", "1", "\"go\""),
            S(1, "sub_grafcet", "outer", "track", "0", "0", "\"back\"",
                S(10, "initial", "o10", "track", "11", "11", "\"p\"") + "," +
                S(11, "sub_grafcet", "inner", "track", "10", "10", "\"q\"",
                    S(110, "initial", "i110", "track", "111", "111", "\"r\"") + "," + S(111, "normal", "i111", "track", "110", "110", "\"s\"")))) + "]";

        // Main starts two instances (steps 1 and 2) of sub-grafcet motor, whose branches meet again at its first step.
        public static readonly string Twins = "[" + string.Join(",",
            S(0, "initial", "init", "divergence_and", "1,2", "1,2", "\"go\""),
            S(1, "sub_grafcet", "motor", "convergence_and", "0", "0", "\"done\"", Motor(10)),
            S(2, "sub_grafcet", "motor", "convergence_and", "0", "0", "\"done\"", Motor(20))) + "]";

        /// <summary>
        /// Motor(10) gives step 10, initial, which splits by divergence_or into steps 11 and 12 on
        /// conditions p and q. Each of 11 and 12 links back to 10, so two calls with 10 and 20 give
        /// two sets of steps with different numbers.
        /// </summary>
        static string Motor(int n)
        {
            string branches = (n + 1) + "," + (n + 2);
            return S(n, "initial", "m" + n, "divergence_or", branches, branches, "\"p\",\"q\"") + "," +
                S(n + 1, "normal", "m" + (n + 1), "convergence_or", "" + n, "" + n, "\"r\"") + "," +
                S(n + 2, "normal", "m" + (n + 2), "convergence_or", "" + n, "" + n, "\"s\"");
        }
    }
}
