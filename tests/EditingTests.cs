/*
 * Passes handler and control names such as BTN_add_Click and TB_action as strings, so renaming
 * them in Form_Grafcet gives no compile error here. Checks how adding, applying, removing and
 * renumbering steps change the step list, links, tree and drawing. Also covers Enter and combo-box
 * apply, New, sub-grafcet navigation, mouse hover and click, and Ctrl+wheel zoom. Several tests
 * build their own chart with BTN_add_Click, and the rest reuse the sample chart, whose step 7 is
 * sub7 with steps 70 and 71.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grafcet_Design;
using Xunit;

namespace Grafcet_design_v4.Tests
{
    public class EditingTests
    {
        [Fact]
        public void MainWindowOpensWithItsIcon()
        {
            using (Form_Grafcet form = Ui.Start())
            {
                Assert.Equal("IXVIVAN Grafcet Design", form.Text);
                // Checks the title text and a 32 px wide icon.
                Assert.Equal(32, form.Icon.Width);
            }
        }

        [Fact]
        public void AddLinksEachStepAfterTheLastAndShowsIt()
        {
            using (Form_Grafcet form = Ui.Start())
            {
                for (int i = 0; i < 3; i++)
                    Ui.Call(form, "BTN_add_Click");

                // Each added step becomes the new last step, and its link closes the loop back to
                // step 0.
                Assert.Equal("0:action 1:action 2:action", Ui.Listed(form));
                Assert.Equal("0>1 1>2 2>0", Ui.Links(form));
                Assert.Equal("initial normal normal", string.Join(" ", Ui.Steps(form).Select(s => s.step_type)));
                // Each step has exactly one track entry among its input types, so the closing link
                // 2>0 also gives step 0 an input.
                Assert.Equal(new[] { 1, 1, 1 }, Ui.Steps(form).Select(s => s.link_input_type.Count(t => t == LinkType.track)));
                Assert.Equal("2", Ui.Field<TextBox>(form, "TB_Number").Text);
                // The fields show the last added step, whose default condition is R followed by
                // its number, here R2.
                Assert.Equal("R2", Ui.Field<TextBox>(form, "TB_condition").Text);
                Point p = Ui.StepBox(form, 2);
                Assert.True(Ui.Inked(form.frame, p.X - 25, p.Y + 25));
            }
        }

        [Fact]
        public void ApplyWritesEveryFieldOfTheSelectedStep()
        {
            using (Form_Grafcet form = Ui.Start())
            {
                for (int i = 0; i < 5; i++)
                    Ui.Call(form, "BTN_add_Click");
                Ui.Select(form, 1);
                Assert.True(Ui.Field<Button>(form, "BTN_apply").Enabled);
                Assert.Equal("1", Ui.Field<TextBox>(form, "TB_Number").Text);

                Ui.Field<TextBox>(form, "TB_action").Text = "motor";
                Ui.Field<ComboBox>(form, "CB_output_type").SelectedIndex = (int)LinkType.divergence_and;
                Ui.Field<TextBox>(form, "TB_output_number").Text = "2,3";
                Ui.Field<TextBox>(form, "TB_condition").Text = "a,b";
                Ui.Call(form, "BTN_apply_Click");

                Step step = Ui.Steps(form)[1];
                Assert.Equal("motor", step.step_action);
                Assert.Equal(LinkType.divergence_and, step.link_output_type);
                Assert.Equal(new[] { 2, 3 }, step.link_output_number);
                Assert.Equal(new[] { "a", "b" }, step.condition_list);
                // After step 1's link becomes a divergence to 2 and 3, step 2 lists step 1 as its
                // only input.
                Assert.Equal(new[] { 1 }, Ui.Steps(form)[2].link_input_number);
                Assert.Contains("1:motor", Ui.Listed(form));

                // A number that is not one ends the list there.
                Ui.Field<TextBox>(form, "TB_output_number").Text = "2,x,3";
                Ui.Call(form, "BTN_apply_Click");
                // With "2,x,3", the 3 after x is dropped, leaving [2].
                Assert.Equal(new[] { 2 }, Ui.Steps(form)[1].link_output_number);
            }
        }

        [Fact]
        public void EnterAndAComboBoxChangeApplyOnlyToASelectedStep()
        {
            using (Form_Grafcet form = Ui.Start())
            {
                Ui.Call(form, "BTN_add_Click");
                Ui.Call(form, "BTN_add_Click");
                Ui.Field<TextBox>(form, "TB_action").Text = "ignored";
                Ui.Call(form, "TB_Number_KeyDown", new KeyEventArgs(Keys.Enter));
                // No step is selected yet, so Enter must leave step 1 at its default action.
                Assert.Equal("action", Ui.Steps(form)[1].step_action);

                Ui.Select(form, 1);
                Ui.Field<TextBox>(form, "TB_action").Text = "pump";
                Ui.Call(form, "TB_Number_KeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("pump", Ui.Steps(form)[1].step_action);

                Ui.Field<ComboBox>(form, "CB_step_type").SelectedIndex = (int)StepType.sub_grafcet;
                Ui.Call(form, "CB_step_type_SelectionChangeCommitted");
                Assert.Equal(StepType.sub_grafcet, Ui.Steps(form)[1].step_type);
                // The new tree node under Main is named after the step's action, pump.
                Assert.Equal("Main\\pump", Ui.Node(form, "Main\\pump").FullPath);
                Assert.Contains("1:pump*", Ui.Listed(form));

                // A number that is not one is refused with a message, by Enter and by the combo box.
                Ui.Field<TextBox>(form, "TB_Number").Text = "x";
                Ui.Dismiss();
                Ui.Call(form, "TB_Number_KeyDown", new KeyEventArgs(Keys.Enter));
                Assert.NotNull(Ui.Message);
                Ui.Dismiss();
                Ui.Call(form, "CB_step_type_SelectionChangeCommitted");
                Assert.NotNull(Ui.Message);
                // After both refusals, step 1 is still listed as pump with its star.
                Assert.Contains("1:pump*", Ui.Listed(form));
            }
        }

        [Fact]
        public void FirstStepBecomesASubGrafcet()
        {
            using (Form_Grafcet form = Ui.Start())
            {
                Ui.Call(form, "BTN_add_Click");
                Ui.Call(form, "BTN_add_Click");
                Ui.Select(form, 0);
                Ui.Field<ComboBox>(form, "CB_step_type").SelectedIndex = (int)StepType.sub_grafcet;
                Ui.Call(form, "BTN_apply_Click");
                // Step 0 is initial before the change, yet it can still become a sub_grafcet, and
                // Main gets exactly one child node.
                Assert.Equal("0:action* 1:action", Ui.Listed(form));
                Assert.Single(Ui.Node(form, "Main").Nodes);
            }
        }

        [Fact]
        public void RemoveRelinksTheStepBeforeIt()
        {
            using (Form_Grafcet form = Ui.Start())
            {
                for (int i = 0; i < 4; i++)
                    Ui.Call(form, "BTN_add_Click");
                Ui.Select(form, 2);
                Ui.Call(form, "BTN_remove_Click");
                // Removing step 2 from the loop 0>1>2>3>0 renumbers the old step 3 to 2 and links
                // step 1 to it. That step keeps condition R3, so conditions are not renamed with
                // their step.
                Assert.Equal("0>1 1>2 2>0", Ui.Links(form));
                Assert.Equal(new[] { "R0", "R1", "R3" }, Ui.Steps(form).Select(s => s.condition_list[0]));

                Ui.Select(form, 2);
                Ui.Call(form, "BTN_remove_Click");
                Assert.Equal("0>1 1>0", Ui.Links(form));
                Assert.Equal("0:action 1:action", Ui.Listed(form));

                // Remove once more after the last step is gone.
                Ui.Select(form, 1);
                Ui.Call(form, "BTN_remove_Click");
                Ui.Select(form, 0);
                Ui.Call(form, "BTN_remove_Click");
                Assert.Equal("", Ui.Listed(form));
                Ui.Dismiss();
                Ui.Call(form, "BTN_remove_Click");
                // Remove on an empty chart must report exactly this text.
                Assert.Equal("Step setting error.", Ui.Message);
            }
        }

        [Fact]
        public void NewEmptiesTheChartEvenFromASubGrafcet()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                Ui.Field<TreeView>(form, "TV_grafcet").SelectedNode = Ui.Node(form, "Main\\sub7");
                Ui.Call(form, "newToolStripMenuItem_Click");
                Assert.Equal("", Ui.Listed(form));
                // New is called while the sub-grafcet is shown. The empty listing and the
                // childless Main node show that both views are reset.
                Assert.Empty(Ui.Node(form, "Main").Nodes);

                Ui.Call(form, "BTN_add_Click");
                Assert.Equal("0:action", Ui.Listed(form));
                // The first step added after New is initial, as in a fresh chart.
                Assert.Equal(StepType.initial, form.grafcet_graphics.grafcet.SelectStepList(0, 0)[0].step_type);
            }
        }

        [Fact]
        public void SubGrafcetShowsAndNumbersItsOwnSteps()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                Ui.Field<TreeView>(form, "TV_grafcet").SelectedNode = Ui.Node(form, "Main\\sub7");
                Assert.Equal("70:s70 71:s71", Ui.Listed(form));

                Ui.Call(form, "BTN_add_Click");
                // The added step is numbered 7*10+2 = 72, and its link closes the sub-grafcet loop
                // back to 70.
                Assert.Equal("70:s70 71:s71 72:action", Ui.Listed(form));
                Assert.Equal("70>71 71>72 72>70", Ui.Links(form));
                // The new step lands in step 7's own sub_grafcet list, which now holds 3 steps,
                // and not in the main list.
                Assert.Equal(3, form.grafcet_graphics.grafcet.SelectStepList(0, 0)[7].sub_grafcet.Count);
            }
        }

        [Fact]
        public void MouseHoversEntersAndLeavesASubGrafcet()
        {
            using (Form_Grafcet form = Ui.Open(Ui.Chart))
            {
                Point p = Ui.StepBox(form, 7);
                Ui.Call(form, "PB_grafcet_MouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X + 150, p.Y + 25, 0));
                Assert.Equal(7, form.focus_sub_grafcet);
                // Hovering 150 px right of step 7's point sets the sub-grafcet focus, and the
                // pixel 50 px right of the point must be exactly red.
                Assert.Equal(Color.Red.ToArgb(), form.frame.GetPixel(p.X + 50, p.Y + 25).ToArgb());
                Ui.Call(form, "PB_grafcet_MouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y + 25, 0));
                Assert.Equal(7, form.focus_number);
                // Back on the step box itself, focus moves to step 7 and the sub-grafcet focus
                // resets to -1.
                Assert.Equal(-1, form.focus_sub_grafcet);

                Ui.Call(form, "PB_grafcet_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X + 150, p.Y + 25, 0));
                Assert.Equal("Main\\sub7", form.TV_fullpath);
                Assert.Equal("70:s70 71:s71", Ui.Listed(form));

                // XButton1 returns to Main even though the click lands at 0,0.
                Ui.Call(form, "PB_grafcet_MouseDown", new MouseEventArgs(MouseButtons.XButton1, 1, 0, 0, 0));
                Assert.Equal("Main", form.TV_fullpath);

                p = Ui.StepBox(form, 4);
                Ui.Call(form, "PB_grafcet_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y + 25, 0));
                // A left click on step 4's box loads its fields, so the action box reads choose.
                Assert.Equal("choose", Ui.Field<TextBox>(form, "TB_action").Text);
            }
        }

        [Fact]
        public void CtrlWheelZooms()
        {
            using (Form_Grafcet form = Ui.Start())
            {
                PictureBox picture = Ui.Field<PictureBox>(form, "PB_grafcet");
                int width = picture.Width;
                MouseEventArgs wheel = new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120);
                Ui.Call(form, "PB_grafcet_MouseWheel", wheel);
                // Without Ctrl, the wheel leaves the width unchanged.
                Assert.Equal(width, picture.Width);

                Ui.Call(form, "TB_Number_KeyDown", new KeyEventArgs(Keys.Control | Keys.ControlKey));
                Ui.Call(form, "PB_grafcet_MouseWheel", wheel);
                // Ctrl reaches the form through TB_Number's key handlers. While it is held, a
                // wheel delta of 120 widens the picture by 120 px.
                Assert.Equal(width + 120, picture.Width);

                Ui.Call(form, "TB_Number_KeyUp", new KeyEventArgs(Keys.ControlKey));
                Ui.Call(form, "PB_grafcet_MouseWheel", wheel);
                // After Ctrl is released, the width stays at its zoomed value and does not grow
                // further.
                Assert.Equal(width + 120, picture.Width);
            }
        }
    }
}
