/*
 * UI tests for the editor's windows. Help and About must open only once. The VHDL project window
 * is driven through its entity list and its port, connection and signal grids, then exported to a
 * folder, and the .vhd files are checked against exact text, tabs and newlines included. Every
 * test disposes the windows it opens, because later tests find windows through
 * Application.OpenForms.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Grafcet_design_v4.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Matches by the form's Name property, not by its type.
        /// </summary>
        static Form[] Opened(string name)
        {
            return Application.OpenForms.Cast<Form>().Where(f => f.Name == name).ToArray();
        }

        [Theory]
        [InlineData("helpToolStripMenuItem_Click", "Form_help")]
        [InlineData("aboutToolStripMenuItem_Click", "Form_about")]
        public void MenuOpensItsWindowOnce(string handler, string window)
        {
            using (Form_Grafcet form = Ui.Start())
            {
                // Called twice: a second click must bring up the same window again rather than
                // open another.
                Ui.Call(form, handler);
                Ui.Call(form, handler);
                Form[] opened = Opened(window);
                Assert.Single(opened);
                Assert.True(opened[0].Visible);
                // Closed so that it cannot be counted by a later test.
                opened[0].Close();
            }
        }

        static Form_VHDL ProjectWindow(Form_Grafcet form)
        {
            Ui.Call(form, "exportVHDLProjectToolStripMenuItem_Click");
            // Single fails when no project window opened or when one left by another test is still
            // open.
            return (Form_VHDL)Opened("Form_VHDL").Single();
        }

        static T Control<T>(Form window, string name) where T : Control
        {
            // Searches nested containers too; the name must match exactly one control.
            return (T)window.Controls.Find(name, true).Single();
        }

        static string Folder()
        {
            // Emptied each time, so the file list below contains only this export.
            string folder = Ui.Temp("project");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ProjectHasOneFilePerEntityWithTheChildPortOnItsParent()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Nested))
            using (Form_VHDL window = ProjectWindow(form))
            {
                ListBox entities = Control<ListBox>(window, "LB_entity");
                // Entities are listed as the main grafcet first, then each sub-grafcet as it is
                // nested.
                Assert.Equal(new[] { "Main", "outer", "inner" }, entities.Items.Cast<string>());
                entities.SelectedIndex = 2;
                Control<DataGridView>(window, "DGV_port").Rows.Add("led", "out", "");
                // After the port is added to inner (index 2), selecting outer (index 1) must show
                // that port as a pin of its child.
                entities.SelectedIndex = 1;
                Assert.Equal("led", Control<DataGridView>(window, "DGV_connection").Rows[0].Cells[2].Value);
                Control<DataGridView>(window, "DGV_connection").Rows[0].Cells[2].Value = "lamp";
                Control<DataGridView>(window, "DGV_signal").Rows.Add("lamp", "");

                string folder = Folder();
                window.Export(folder);

                // Ordinal order puts the capital M before lower-case letters.
                Assert.Equal(new[] { "Main.vhd", "inner.vhd", "outer.vhd" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                string inner = File.ReadAllText(Path.Combine(folder, "inner.vhd"));
                // inner's ports: the user port comes first, then clk, the step input X11 that
                // starts it and the X11_finish buffer it sets.
                Assert.Contains("entity inner is\nport(\n\tled\t:\tout std_logic;\n\tclk\t:\tin std_logic;\n\tX11\t:\tin std_logic;\n\tX11_finish\t:\tbuffer std_logic;", inner);
                Assert.Contains("if X110 = '1' and r then", inner);
                Assert.Contains("\telsif X11_finish = '1' then\n\t\tX11_finish <= '0';\n\t\tX110<='1'", inner);
                string outer = File.ReadAllText(Path.Combine(folder, "outer.vhd"));
                Assert.Contains("\tcomponent inner port (\n\t\tled : out\tstd_logic;\n\t\tclk : in\tstd_logic;\n\t\tX11\t:\tin std_logic;", outer);
                Assert.Contains("\tsignal lamp : std_logic;", outer);
                Assert.Contains("\tsignal X11_finish\t:\t std_logic := '0';", outer);
                Assert.Contains("\tInst_inner : inner port map(\n\t\tled => lamp,\n\t\tclk => clk,", outer);
                Assert.Contains("entity outer is\nport(\n\tclk\t:\tin std_logic;\n\tX1\t:\tin std_logic;", outer);
                string main = File.ReadAllText(Path.Combine(folder, "Main.vhd"));
                Assert.Contains("\tInst_outer : outer port map(\n\t\tclk => clk,\n\t\tX1 => X1,", main);
                // Only the entity part of Main is checked. Main is not a sub-grafcet, so it has no
                // finish port.
                Assert.DoesNotContain("X0_finish", main.Substring(0, main.IndexOf("architecture")));
            }
        }

        [Fact]
        public void EachInstanceKeepsItsWiringAndAnOrConvergenceEndsTheSubGrafcet()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Twins))
            using (Form_VHDL window = ProjectWindow(form))
            {
                ListBox entities = Control<ListBox>(window, "LB_entity");
                // Both instances use the one entity, motor, at index 1.
                entities.SelectedIndex = 1;
                Control<DataGridView>(window, "DGV_port").Rows.Add("led", "out", "");
                entities.SelectedIndex = 0;
                DataGridView pins = Control<DataGridView>(window, "DGV_connection");
                // Rows 0 and 1 are the led pins of the two instances, each wired to its own
                // signal.
                pins.Rows[0].Cells[2].Value = "lamp1";
                pins.Rows[1].Cells[2].Value = "lamp2";

                string folder = Folder();
                window.Export(folder);
                string main = File.ReadAllText(Path.Combine(folder, "Main.vhd"));
                Assert.Contains("port map(\n\t\tled => lamp1,\n\t\tclk => clk,\n\t\tX1 => X1,", main);
                Assert.Contains("port map(\n\t\tled => lamp2,\n\t\tclk => clk,\n\t\tX2 => X2,", main);
                string motor = File.ReadAllText(Path.Combine(folder, "motor.vhd"));
                // Step 21 goes back to step 20 through the or convergence. When it fires on r, it
                // clears itself and sets X2_finish.
                Assert.Contains("if X21 = '1' and r then\n\t\n\t\tX21 <= '0';\n\t\tX2_finish <= '1';", motor);
            }
        }

        [Fact]
        public void RowsWithoutANameAreLeftOut()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Nested))
            using (Form_VHDL window = ProjectWindow(form))
            {
                // This row has a type but no name. The next row has a name but no direction or
                // type, and must come out as an in std_logic port.
                Control<DataGridView>(window, "DGV_port").Rows.Add("", "in", "std_logic_vector(3 downto 0)");
                Control<DataGridView>(window, "DGV_port").Rows.Add("start", "", "");
                // A name of only a space counts as no name.
                Control<DataGridView>(window, "DGV_signal").Rows.Add(" ", "integer");
                string folder = Folder();
                window.Export(folder);
                string main = File.ReadAllText(Path.Combine(folder, "Main.vhd"));
                Assert.Contains("port(\n\tstart\t:\tin std_logic;\n\tclk\t:", main);
                Assert.DoesNotContain("downto", main);
                Assert.DoesNotContain("integer", main);
            }
        }
    }
}
