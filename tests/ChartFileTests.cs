/*
 * Checks a sample chart end to end: its step listing, tree, drawing, JSON round trip and C, VHDL
 * and Python exports, plus broken JSON and PNG output. The expected export strings pin down the
 * chart's structure. Step 0 goes to 1 on start, 1 forks to 2 and 3 on a, and 2 and 3 join into 4
 * on b. Step 4 branches and takes 6 on d, 6 goes to 7 on f, and 7 returns to 0 on g. Inside step
 * 7's sub-grafcet, 70 goes to 71 on h.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Grafcet_Design;
using Xunit;

namespace Grafcet_design_v4.Tests
{
    public class ChartFileTests
    {
        [Fact]
        public void OpenedChartDrawsEveryLinkTypeAndListsItsStepsAndTree()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                // A star follows only the sub-grafcet step. Its own steps, s70 and s71, sit in
                // step 7's sub_grafcet list rather than in this listing.
                Assert.Equal("0:init 1:fork 2:left 3:right 4:choose 5:one 6:two 7:sub7*", Ui.Listed(form));
                Assert.Equal("s70", Ui.Steps(form)[7].sub_grafcet[0].step_action);
                // The sub7 node has no children because none of its steps is itself a sub_grafcet.
                Assert.Empty(Ui.Node(form, "Main\\sub7").Nodes);

                foreach (Step step in Ui.Steps(form))
                {
                    Point p = Ui.StepBox(form, step.step_number);
                    // Every step must have Inked true at 25 px left of and 25 px below its StepBox
                    // point.
                    Assert.True(Ui.Inked(form.frame, p.X - 25, p.Y + 25), "step " + step.step_number);
                }
                // The double lines of the and-links, the single ones of the or-links.
                Point fork = Ui.StepBox(form, 2);
                // Both lines, 5 px apart above step 2, must be present. The test fails if either
                // one is missing.
                Assert.True(Ui.Inked(form.frame, fork.X, fork.Y - 30) && Ui.Inked(form.frame, fork.X, fork.Y - 25));
                Point join = Ui.StepBox(form, 4);
                Assert.True(Ui.Inked(form.frame, join.X - 100, join.Y - 55) && Ui.Inked(form.frame, join.X - 100, join.Y - 50));
                Point choice = Ui.StepBox(form, 5);
                Assert.True(Ui.Inked(form.frame, choice.X + 10, choice.Y - 70));
                // Here y-70 must be inked and y-64 must not, which separates the single or-line
                // from the doubled and-lines checked above.
                Assert.False(Ui.Inked(form.frame, choice.X + 10, choice.Y - 64));
                Point merge = Ui.StepBox(form, 7);
                Assert.True(Ui.Inked(form.frame, merge.X + 100, merge.Y - 50));
            }
        }

        [Fact]
        public void SavedChartOpensToTheSameChart()
        {
            string saved, path;
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                saved = form.grafcet_graphics.grafcet.GrafcetToJson();
                // The first form is disposed before the reopen, so the second form can draw only
                // on what the file holds.
                path = Ui.Save(form, "savejsonToolStripMenuItem_Click", "saved.json");
            }
            using (Form_Grafcet form = Ui.Open(File.ReadAllText(path)))
            {
                // The reopened chart must serialize to exactly the text taken before saving.
                Assert.Equal(saved, form.grafcet_graphics.grafcet.GrafcetToJson());
                Assert.Equal("0:init 1:fork 2:left 3:right 4:choose 5:one 6:two 7:sub7*", Ui.Listed(form));
            }
        }

        [Fact]
        public void SavedActionKeepsItsCommasAndBraces()
        {
            string path;
            using (Form_Grafcet form = Ui.Start())
            {
                Ui.Call(form, "BTN_add_Click");
                Ui.Select(form, 0);
                // The action text contains a comma and braces, which must survive saving as one
                // action rather than being split like the comma-separated list fields.
                Ui.Field<TextBox>(form, "TB_action").Text = "open {valve}, wait";
                Ui.Call(form, "BTN_apply_Click");
                path = Ui.Save(form, "savejsonToolStripMenuItem_Click", "commas.json");
            }
            using (Form_Grafcet form = Ui.Open(File.ReadAllText(path)))
            {
                Assert.Equal("0:open {valve}, wait", Ui.Listed(form));
            }
        }

        [Fact]
        public void BrokenJsonOpensAsAnEmptyChart()
        {
            // Truncated JSON must give an empty listing and a Main node with no children, not a
            // partial chart.
            using (Form_Grafcet form = Ui.Open("[{\"StepNumber\":"))
            {
                Assert.Equal("", Ui.Listed(form));
                Assert.Empty(Ui.Node(form, "Main").Nodes);
            }
        }

        [Fact]
        public void PngHoldsTheDrawing()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                using (Bitmap png = new Bitmap(Ui.Save(form, "saveAspngToolStripMenuItem_Click", "chart.png")))
                {
                    Assert.Equal(ImageFormat.Png, png.RawFormat);
                    // The PNG must match the frame's size and carry the same pixels, here the mark
                    // at step 7.
                    Assert.Equal(form.frame.Size, png.Size);
                    Point p = Ui.StepBox(form, 7);
                    Assert.True(Ui.Inked(png, p.X - 25, p.Y + 25));
                }
            }
        }

        [Fact]
        public void PngBeforeAnyDrawingIsTheEmptyFrame()
        {
            using (Form_Grafcet form = Ui.Start())
            using (Bitmap png = new Bitmap(Ui.Save(form, "saveAspngToolStripMenuItem_Click", "empty.png")))
            {
                // Even with no steps drawn, the PNG has the frame's full size.
                Assert.Equal(form.frame.Size, png.Size);
            }
        }

        [Fact]
        public void CExportHoldsEachTransition()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                string c = File.ReadAllText(Ui.Save(form, "exportCToolStripMenuItem_Click", "chart.c"));
                // Only the initial steps, 0 in the main chart and 70 in the sub-grafcet, start at
                // 1.
                Assert.Contains("int X0 = 1, X1 = 0, X2 = 0, X3 = 0, X4 = 0, X5 = 0, X6 = 0, X7 = 0, X70 = 1, X71 = 0;", c);
                Assert.Contains("if((X0 == 1) && (start))\n\t{\n\t\tX0 = 0;\n\t\tX1 = 1;", c);
                Assert.Contains("if((X1 == 1) && (a))\n\t{\n\t\tX1 = 0;\n\t\tX2 = 1;\n\t\tX3 = 1;", c);
                // The join fires only when both 2 and 3 are active, and it clears both of them.
                Assert.Contains("if((X2 == 1)&& (X3 == 1) && (b))\n\t{\n\t\tX2 = 0;\n\t\tX3 = 0;\n\t\tX4 = 1;", c);
                Assert.Contains("\t\telse if(d)\n\t\t{\n\t\t\tX4 = 0;\n\t\t\tX6 = 1;", c);
                Assert.Contains("if(X6 == 1 && (f))\n\t{\n\t\tX6 = 0;\n\t\tX7 = 1;", c);
                Assert.Contains("void grafcet7()\n{\n\n\tif((X70 == 1) && (h))\n\t{\n\t\tX70 = 0;\n\t\tX71 = 1;", c);
                // The sub-grafcet function takes its suffix from step number 7, not from its name,
                // for both datapath7 and grafcet7.
                Assert.Contains("void sub7()\n{\nprintf(\"sub7 activate !!\\n\");\ndatapath7();\ngrafcet7();", c);
            }
        }

        [Fact]
        public void VhdlExportHoldsEachTransition()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                string vhd = File.ReadAllText(Ui.Save(form, "exportvhdlToolStripMenuItem_Click", "chart.vhd"));
                // These matches are exact down to tabs, newlines and double spaces, so any change
                // in generated spacing fails them.
                Assert.Contains("entity main is\nport(\n\tclk\t:\tin std_logic;\n\trst\t:\tin std_logic\n);end main;", vhd);
                Assert.Contains("\tif X0 = '1' and start then\n\t\n\t\tX0 <= '0';\n\t\tX1 <= '1';", vhd);
                Assert.Contains("if X1 = '1' and  a then\n\t\n\t\tX1 <= '0';\n\t\tX2 <= '1';\n\t\tX3 <= '1';", vhd);
                Assert.Contains("if X2 = '1' and X3 = '1' and b then", vhd);
                Assert.Contains("\t\telsif d  then\n\t\t\n\t\t\tX4 <= '0';\n\t\t\tX6 <= '1';", vhd);
                Assert.Contains("elsif X6 = '1' and f then\n\t\n\t\tX6 <= '0';\n\t\tX7 <= '1';", vhd);
                Assert.Contains("elsif X7 = '1' and g then\n\t\n\t\tX7 <= '0';\n\t\tX0 <= '1';", vhd);
            }
        }

        [Fact]
        public void PythonExportHoldsEachTransitionWithOnlyInitialStepsActive()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                string py = File.ReadAllText(Ui.Save(form, "exportPythonToolStripMenuItem_Click", "chart.py"));
                // Chained assignment sets X0 and X70 to 1 and every other step to 0.
                Assert.Contains("\t\tself.X0 = self.X70 = 1\n\t\tself.X1 = self.X2 = self.X3 = self.X4 = self.X5 = self.X6 = self.X7 = self.X71 = 0\n", py);
                Assert.Contains("\t\tif self.X0 == 1 and start:\n\t\t\tself.X0 = 0\n\t\t\tself.X1 = 1\n", py);
                Assert.Contains("\t\tif self.X1 == 1 and a:\n\t\t\tself.X1 = 0\n\t\t\tself.X2 = 1\n\t\t\tself.X3 = 1", py);
                Assert.Contains("\t\tif self.X2 == 1 and self.X3 == 1 and b:\n\t\t\tself.X2 = 0\n\t\t\tself.X3 = 0\n\t\t\tself.X4 = 1", py);
                Assert.Contains("\t\t\telif d:\n\t\t\t\tself.X4 = 0\n\t\t\t\tself.X6 = 1", py);
                Assert.Contains("\t\tif self.X6 == 1 and f:\n\t\t\tself.X6 = 0\n\t\t\tself.X7 = 1", py);
                Assert.Contains("\tdef grafcet7(self):\n\n\t\tif self.X70 == 1 and h:\n\t\t\tself.X70 = 0\n\t\t\tself.X71 = 1", py);
            }
        }
    }
}
