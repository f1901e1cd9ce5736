/*
 * Turns a GRAFCET design into source text for Python, C and VHDL, with each target in its own
 * nested static class of string builders. A design is a list of steps carrying link types,
 * conditions and actions, grouped in nodes by parent step. Each target emits the same pieces: a
 * flag Xn per step, a grafcet function or process that fires transitions, a datapath that runs
 * each active step's action, and the action bodies. Step numbers carry the structure. The code
 * finds a step in its node's list at index step_number % 10 and takes step_number / 10 as its
 * macro step. Sub grafcet functions and VHDL finish signals are named after the macro step's
 * number, so the names written in one method must match those derived in another.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Grafcet_design_v4
{
    /// <summary>
    /// Groups three generators that keep no state, so every method rebuilds its text from the
    /// design passed in and the methods may be called in any order.
    /// </summary>
    public static class CodeConvert
    {
        /// <summary>
        /// Produces bodies of Python class methods: every emitted line starts with one or more
        /// tabs, and step flags are attributes self.Xn of the enclosing class.
        /// </summary>
        public static class Python   
        {
            /// <summary>
            /// Emits two indented assignment lines: one chained assignment setting every step whose
            /// number is divisible by 10 to 1, then one setting all others to 0. Example: steps 0
            /// and 1 plus macro step 2 holding 20 and 21 give "self.X0 = self.X20 = 1" and "self.X1
            /// = self.X2 = self.X21 = 0".
            /// </summary>
            public static String GetVariable(List<Grafcet_Design.Step> sl)
            {
                List<int> ll = GetVariableRecursive(sl);
                String text = "\t\t";

                foreach (int i in ll)
                {
                    // A number ending in 0 is treated as an initial step, such as X0 at top level
                    // or X20 as the first step under macro step 2, so it starts active.
                    if (i % 10 == 0) 
                        text += "self.X" + i.ToString() + " = ";
                }
                // The chain is closed by the literal, so Python assigns that one value to every
                // target written before it.
                text += "1" + "\n";

                text += "\t\t";
                foreach (int i in ll)
                {
                    if (i % 10 != 0)   
                        text += "self.X" + i.ToString() + " = ";
                }
                text += "0" + "\n";

                return text;
            }
            /// <summary>
            /// Flattens the hierarchy depth first. Each step is followed immediately by the numbers
            /// of its sub grafcet, recursing through nested macro steps, so every level gets a
            /// flag.
            /// </summary>
            private static List<int> GetVariableRecursive(List<Grafcet_Design.Step> sl)
            {
                List<int> variableList = new List<int>();
                foreach (Grafcet_Design.Step s in sl)
                {
                    variableList.Add(s.step_number);
                    if (s.step_type == Grafcet_Design.StepType.sub_grafcet)
                        variableList.AddRange(GetVariableRecursive(s.sub_grafcet));
                }
                return variableList;
            }
            /// <summary>
            /// Builds the entry method body: print the top-level flags once, then loop forever,
            /// running one datapath pass and one transition pass per iteration and printing the
            /// flags after each.
            /// </summary>
            public static String GetMain(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";

                // The format string and its tuple come from two parallel loops over the same list,
                // so the nth %d lines up with the nth self.X. For example, steps 0 and 1 yield
                // print("X0 = %d,X1 = %d"%(self.X0 ,self.X1 )).
                text += "\t\tprint(\"";
                bool first = true;
                // Only gn[0] is printed here, so the first node is the one shown each cycle; sub
                // grafcet flags are printed from their macro step's action instead.
                foreach (Grafcet_Design.Step s in gn[0].grafcet)
                {
                    if(first)
                    {
                        text += String.Format("X{0} = %d", s.step_number);
                        first = false;
                    }
                    else
                    {
                        text += String.Format(",X{0} = %d", s.step_number);
                    }
                }
                text += "\"%(";
                first = true;
                foreach (Grafcet_Design.Step s in gn[0].grafcet)
                {
                    if (first)
                    {
                        text += String.Format("self.X{0} ", s.step_number);
                        first = false;
                    }
                    else
                    {
                        text += String.Format(",self.X{0} ", s.step_number);
                    }
                }

                text += "))" + "\n";


                // datapath0 runs before grafcet0, so each iteration performs the actions of the
                // steps active at its start and only then advances.
                text += "\t\twhile(True):" + "\n";
                text += "\t\t\tself.datapath0()" + "\n";
                text += "\t\t\tself.grafcet0()" + "\n";

                text += "\t\t\tprint(\"";
                first = true;
                foreach (Grafcet_Design.Step s in gn[0].grafcet)
                {
                    if (first)
                    {
                        text += String.Format("X{0} = %d", s.step_number);
                        first = false;
                    }
                    else
                    {
                        text += String.Format(",X{0} = %d", s.step_number);
                    }
                }
                text += "\"%(";
                first = true;
                foreach (Grafcet_Design.Step s in gn[0].grafcet)
                {
                    if (first)
                    {
                        text += String.Format("self.X{0} ", s.step_number);
                        first = false;
                    }
                    else
                    {
                        text += String.Format(",self.X{0} ", s.step_number);
                    }
                }

                text += "))" + "\n";


                return text;
            }
            /// <summary>
            /// Emits one method grafcet{parent_number} per node. Each transition becomes an if
            /// block ending in return, so one call fires at most one transition, and the first
            /// satisfied block in list order wins.
            /// </summary>
            public static String GetGrafcet(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";


                foreach (Grafcet_Design.GrafcetNode g in gn)
                {
                    text += String.Format("\tdef grafcet{0}(self):" + "\n", g.parent_number);
                    // Holds the step numbers already written. Convergence handling writes blocks
                    // for sibling input steps ahead of time and records them here, so they are
                    // skipped when the loop reaches them.
                    List<int> checkStep = new List<int>();
                    foreach (Grafcet_Design.Step s in g.grafcet)
                    {
                        if (!checkStep.Contains(s.step_number))
                        {
                            // A plain link: one successor in link_output_number[0], guarded by the
                            // step's own first condition.
                            if(s.link_output_type == Grafcet_Design.LinkType.track)
                            {
                                text += "\n" +
                                    "\t\tif self.X" + s.step_number.ToString() + " == 1 and " + s.condition_list[0] + ":" + "\n";
                                text += "\t\t\tself.X" + s.step_number.ToString() + " = 0" + "\n";
                                text += "\t\t\tself.X" + s.link_output_number[0] + " = 1" + "\n";
                                text += "\t\t\treturn" + "\n";
                            }
                            // An OR convergence gives every input step its own block, each using
                            // that input's first condition and all activating the shared target.
                            // Example: inputs 1 and 2 into step 3 give two ifs that clear X1 or X2
                            // and set X3, and both 1 and 2 are marked as done.
                            if (s.link_output_type == Grafcet_Design.LinkType.convergence_or)
                            {
                                // The target is found by position: step_number % 10 indexes this
                                // node's list, so step 23 has to sit at index 3.
                                Grafcet_Design.Step nextStep = g.grafcet[s.link_output_number[0] % 10];
                                foreach (int link_input in nextStep.link_input_number)
                                {
                                    // The condition comes from the input step found at index
                                    // link_input % 10, the same positional rule used for the
                                    // target.
                                    text += "\n" +
                                        "\t\tif self.X" + link_input.ToString() + " == 1 and " + g.grafcet[link_input % 10].condition_list[0] + ":" + "\n";
                                    text += "\t\t\tself.X" + link_input.ToString() + " = 0" + "\n";
                                    text += "\t\t\tself.X" + nextStep.step_number.ToString() + " = 1" + "\n";
                                    text += "\t\t\treturn";
                                    checkStep.Add(link_input);
                                }
                            }
                            // An AND convergence is a single block that requires every input step
                            // active plus this step's first condition. It clears all inputs and
                            // sets the target, and it marks every input so a sibling input does
                            // not write the block again.
                            if(s.link_output_type == Grafcet_Design.LinkType.convergence_and)
                            {
                                Grafcet_Design.Step nextStep = g.grafcet[s.link_output_number[0] % 10];
                                text += "\n" + "\t\tif ";
                                int count = 0;
                                foreach (int link_input in nextStep.link_input_number)
                                {
                                    if (count == 0)
                                    {
                                        text += "self.X" + link_input.ToString() + " == 1 ";
                                    }
                                    else
                                    {
                                        text += "and self.X" + link_input.ToString() + " == 1 ";
                                    }
                                    checkStep.Add(link_input);
                                    count++;
                                }
                                // Only the current step's first condition guards the join; the
                                // other inputs' conditions are not read here.
                                text += "and " + s.condition_list[0] + ":";
                                foreach (int link_input in nextStep.link_input_number)
                                {
                                    text += "\n" + "\t\t\tself.X" + link_input.ToString() + " = 0";
                                }
                                text += "\n" + "\t\t\tself.X" + nextStep.step_number.ToString() + " = 1" + "\n";
                                text += "\t\t\treturn";
                            }
                            // An OR divergence nests an if/elif chain under the active-step test,
                            // pairing condition_list[i] with link_output_number[i], so the first
                            // true condition picks the branch. condition_list must hold at least
                            // as many entries as there are outputs.
                            if (s.link_output_type == Grafcet_Design.LinkType.divergence_or)
                            {
                                int count = 0;
                                text += "\n" + "\t\tif self.X" + s.step_number.ToString() + " == 1:";
                                foreach (int link_output in s.link_output_number)
                                {
                                    if(count == 0)
                                    {
                                        // The step's own flag is cleared inside each branch, so it
                                        // stays active until one of the conditions holds.
                                        text += "\n" + 
                                            "\t\t\tif " + s.condition_list[0] + ":" + "\n" + 
                                            "\t\t\t\tself.X" + s.step_number + " = 0" + "\n" + 
                                            "\t\t\t\tself.X" + s.link_output_number[count] + " = 1";
                                    }
                                    else
                                    {
                                        text += "\n" +
                                            "\t\t\telif " + s.condition_list[count] + ":" + "\n" +
                                            "\t\t\t\tself.X" + s.step_number + " = 0" + "\n" +
                                            "\t\t\t\tself.X" + s.link_output_number[count] + " = 1";
                                    }
                                    count++;
                                }
                                // The return sits at the level of the outer if, so the method
                                // returns once this step is active, whether or not any branch
                                // condition held.
                                text += "\n" + "\t\t\treturn";
                            }
                            // An AND divergence uses one condition and activates every successor
                            // at once, which starts parallel branches.
                            if (s.link_output_type == Grafcet_Design.LinkType.divergence_and)
                            {
                                text += "\n" +
                                    "\t\tif self.X" + s.step_number.ToString() + " == 1 and " + s.condition_list[0] + ":";
                                text += "\n" + "\t\t\tself.X" + s.step_number.ToString() + " = 0";
                                foreach (int link_output in s.link_output_number)
                                {
                                    text += "\n" + "\t\t\tself.X" + link_output.ToString() + " = 1";
                                }
                                text += "\n" + "\t\t\treturn";
                            }
                            text += "\n";
                            // The step is marked after its block, so a later pass over the list
                            // never writes its transition a second time.
                            checkStep.Add(s.step_number);
                        }
                    }
                }
                return text;
            }
            /// <summary>
            /// Emits datapath{parent_number} per node with one independent if per step. Every
            /// active step calls its action in the same pass, including parallel steps after an AND
            /// divergence.
            /// </summary>
            public static String GetDatapath(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";
                foreach (Grafcet_Design.GrafcetNode g in gn)
                {
                    text += String.Format("\tdef datapath{0}(self):" + "\n", g.parent_number);
                    foreach (Grafcet_Design.Step s in g.grafcet)
                    {
                        text += "\t\tif self.X" + s.step_number.ToString() + " == 1:" + "\n";
                        text += "\t\t\tself." + s.step_action + "()" + "\n";
                    }
                }
                return text;
            }
            /// <summary>
            /// Emits one method per step, named by its action, that prints the action name. A macro
            /// step's action also runs one datapath pass and one grafcet pass of the sub grafcet
            /// numbered after it, then prints that sub grafcet's flags. The child therefore
            /// advances at most one step each time the parent's datapath sees the macro step
            /// active.
            /// </summary>
            public static String GetAction(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";
                foreach (Grafcet_Design.GrafcetNode g in gn)
                {

                    foreach (Grafcet_Design.Step s in g.grafcet)
                    {
                        text += "\tdef " + s.step_action + "(self):" + "\n";
                        // The C# escape "\\n" writes backslash-n into the Python source, which
                        // Python reads as a newline inside the string.
                        text += "\t\tprint(\"" + s.step_action + " activate !!" + "\\n" + "\")" + "\n";
                        if(s.step_type == Grafcet_Design.StepType.sub_grafcet)
                        {
                            // These names must match the ones GetDatapath and GetGrafcet build
                            // from a node's parent_number, so the sub grafcet's node is expected
                            // to carry the macro step's number.
                            text += String.Format("\t\tself.datapath{0}()" + "\n", s.step_number);
                            text += String.Format("\t\tself.grafcet{0}()" + "\n", s.step_number);
                            text += "\t\tprint(\"";
                            bool first = true;
                            foreach (Grafcet_Design.Step sub_s in s.sub_grafcet)
                            {
                                if (first)
                                {
                                    text += String.Format("X{0} = %d", sub_s.step_number);
                                    first = false;
                                }
                                else
                                {
                                    text += String.Format(",X{0} = %d", sub_s.step_number);
                                }
                            }
                            first = true;
                            text += "\"%(";
                            foreach (Grafcet_Design.Step sub_s in s.sub_grafcet)
                            {
                                if (first)
                                {
                                    text += String.Format("self.X{0}", sub_s.step_number);
                                    first = false;
                                }
                                else
                                {
                                    text += String.Format(",self.X{0}", sub_s.step_number);
                                }
                            }
                            text += "))" + "\n";
                        }
                    }
                    
                }
                return text;
            }
        }
        /// <summary>
        /// Produces a single-file C program: global int flags, prototypes, main, and one function
        /// per grafcet, datapath and action, all at file scope.
        /// </summary>
        public static class C
        {
            public static String GetHeader()
            {
                return "#include<stdio.h>" + "\n";
            }
            /// <summary>
            /// Emits one declaration for all flags. The first number in the flattened list always
            /// starts at 1, whatever its value; later ones start at 1 only when divisible by 10.
            /// Example: 0, 1, 2, 20, 21 give "int X0 = 1, X1 = 0, X2 = 0, X20 = 1, X21 = 0;".
            /// </summary>
            public static String GetVariable(List<Grafcet_Design.Step> sl)
            {
                List<int> ll = GetVariableRecursive(sl);
                String text = "int ";
                int count = 0;
                foreach (int i in ll)
                {
                    if (count == 0)
                        text += "X" + i.ToString() + " = 1";
                    else if(i % 10 == 0)
                        text += ", X" + i.ToString() + " = 1";
                    else
                        text += ", X" + i.ToString() + " = 0";
                    count++;
                }
                text += ";" + "\n";
                return text;
            }
            /// <summary>
            /// Same depth-first flattening as the Python version: each step is followed by the
            /// numbers inside its sub grafcet.
            /// </summary>
            private static List<int> GetVariableRecursive(List<Grafcet_Design.Step> sl)
            {
                List<int> variableList = new List<int>();
                foreach(Grafcet_Design.Step s in sl)
                {
                    variableList.Add(s.step_number);
                    if (s.step_type == Grafcet_Design.StepType.sub_grafcet)
                        variableList.AddRange(GetVariableRecursive(s.sub_grafcet));
                }
                return variableList;
            }
            /// <summary>
            /// Emits prototypes so the function definitions can appear in any order and still call
            /// each other. grafcet0 and datapath0 are declared unconditionally. Each macro step
            /// adds grafcet{n} and datapath{n} named after its number, matching the calls GetAction
            /// writes.
            /// </summary>
            public static String GetFunctionDefine(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";

                text += "void grafcet0();" + "\n";
                text += "void datapath0();" + "\n";

                foreach (Grafcet_Design.GrafcetNode g in gn)
                {
                    foreach(Grafcet_Design.Step s in g.grafcet)
                    {
                        String name = s.step_action;
                        text += "void " + name + "();" + "\n";
                        if(s.step_type == Grafcet_Design.StepType.sub_grafcet)
                        {
                            text += String.Format("void grafcet{0}();" + "\n", s.step_number);
                            text += String.Format("void datapath{0}();" + "\n", s.step_number);
                        }
                            
                    }
                }
                return text;
            }
            /// <summary>
            /// Builds main: print the top-level flags, then loop forever calling datapath0 then
            /// grafcet0 and printing again, so actions run before each transition check.
            /// </summary>
            public static String GetMain(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";
                text += "void main()" + "\n" + "{" + "\n";
                text += "printf(\"";
                bool first = true;
                foreach (Grafcet_Design.Step s in gn[0].grafcet)
                {
                    if(first)
                    {
                        text += String.Format("X{0} = %d", s.step_number);
                        first = false;
                    }
                    else
                    {
                        text += String.Format(",X{0} = %d", s.step_number);
                    }
                }
                // The argument list follows the closing quote, with a leading comma per flag. For
                // example, steps 0 and 1 yield printf("X0 = %d,X1 = %d\n",X0 ,X1 );.
                text += "\\n" + "\"";
                foreach (Grafcet_Design.Step s in gn[0].grafcet)
                {
                    text += String.Format(",X{0} ", s.step_number);
                }
                text += ");" + "\n";

                text += "while(1)" + "\n";
                text += "{" + "\n";
                text += "datapath0();" + "\n";
                text += "grafcet0();" + "\n";

                text += "printf(\"";
                first = true;
                foreach (Grafcet_Design.Step s in gn[0].grafcet)
                {
                    if (first)
                    {
                        text += String.Format("X{0} = %d", s.step_number);
                        first = false;
                    }
                    else
                    {
                        text += String.Format(",X{0} = %d", s.step_number);
                    }
                }
                text += "\\n" + "\"";
                foreach (Grafcet_Design.Step s in gn[0].grafcet)
                {
                    text += String.Format(",X{0} ", s.step_number);
                }
                text += ");" + "\n";
                text += "}"+ "\n" +"}" + "\n";
                return text;
            }
            /// <summary>
            /// Uses the same transition scheme as the Python GetGrafcet, written as C if blocks
            /// that end in return. checkStep again keeps convergence inputs from being written
            /// twice, and the % 10 index rule applies to targets and to input conditions.
            /// </summary>
            public static String GetGrafcet(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";
                foreach (Grafcet_Design.GrafcetNode g in gn)
                {
                    text += String.Format("void grafcet{0}()" + "\n", g.parent_number);
                    text += "{" + "\n";

                    List<int> checkStep = new List<int>();
                    foreach (Grafcet_Design.Step s in g.grafcet)
                    {
                        if (!checkStep.Contains(s.step_number))
                        {
                            if (s.link_output_type == Grafcet_Design.LinkType.track)
                            {
                                // The step flag and its condition are each parenthesized, so a
                                // condition containing || still binds inside the && test.
                                text += "\n" + 
                                    "\tif((X" + s.step_number.ToString() + " == 1) && (" + s.condition_list[0] + "))" + "\n" + 
                                    "\t{";
                                text += "\n" + "\t\tX" + s.step_number.ToString() + " = 0;";
                                text += "\n" + "\t\tX" + s.link_output_number[0] + " = 1;" + "\n" + "\t\treturn;" + "\n" + "\t}"; 
                            }
                            if (s.link_output_type == Grafcet_Design.LinkType.convergence_or)
                            {
                                Grafcet_Design.Step nextStep = g.grafcet[s.link_output_number[0] % 10];
                                foreach (int link_input in nextStep.link_input_number)
                                {
                                    text += "\n" + 
                                        "\tif(X" + link_input.ToString() + " == 1 && (" + g.grafcet[link_input % 10].condition_list[0] + "))";
                                    text += "\n" + "\t{"
                                        + "\n" + "\t\tX" + link_input.ToString() + " = 0;";
                                    text += "\n" + "\t\tX" + nextStep.step_number.ToString() + " = 1;";
                                    text += "\n" + "\t\treturn;" + "\n" + "\t}" + "\n";
                                    checkStep.Add(link_input);
                                }
                            }
                            if (s.link_output_type == Grafcet_Design.LinkType.convergence_and)
                            {
                                Grafcet_Design.Step nextStep = g.grafcet[s.link_output_number[0] % 10];
                                text += "\n" + "\tif(";
                                int count = 0;
                                foreach (int link_input in nextStep.link_input_number)
                                {
                                    if (count == 0)
                                    {
                                        text += "(X" + link_input.ToString() + " == 1)";
                                    }
                                    else
                                    {
                                        text += "&& (X" + link_input.ToString() + " == 1)";
                                    }
                                    checkStep.Add(link_input);
                                    count++;
                                }
                                // The join condition is this step's own first condition, appended
                                // after all the input flag tests.
                                text += " && (" + s.condition_list[0] + "))" + "\n" + "\t{";
                                foreach (int link_input in nextStep.link_input_number)
                                {
                                    text += "\n" + "\t\tX" + link_input.ToString() + " = 0;";
                                }
                                text += "\n" + "\t\tX" + nextStep.step_number.ToString() + " = 1;"
                                    + "\n" + "\t\treturn;" + "\n" + "\t}";
                            }
                            // The outer block tests that the step is active. Inside, each output
                            // gets an if or else-if block closed right after its two assignments,
                            // so the chain stays well formed for any number of outputs.
                            if (s.link_output_type == Grafcet_Design.LinkType.divergence_or)
                            {
                                int count = 0;
                                text += "\n" + "\tif(X" + s.step_number.ToString() + " == 1)" + 
                                    "\n" + "\t{";
                                foreach (int link_output in s.link_output_number)
                                {
                                    if (count == 0)
                                    {
                                        text += "\n" + 
                                            "\t\tif(" + s.condition_list[0] + ")" + 
                                            "\n" + 
                                            "\t\t{" + "\n" +
                                            "\t\t\tX" + s.step_number + " = 0;" + "\n" +
                                            "\t\t\tX" + s.link_output_number[count] + " = 1;";
                                    }
                                    else
                                    {
                                        text += "\n" +
                                                "\t\telse if(" + s.condition_list[count] + ")" +
                                                "\n" +
                                                "\t\t{" + "\n" +
                                                "\t\t\tX" + s.step_number + " = 0;" + "\n" +
                                                "\t\t\tX" + s.link_output_number[count] + " = 1;";
                                    }
                                    text += "\n" + "\t\t}";
                                    count++;
                                }
                                // return is placed in the outer block after the chain, so the
                                // function returns whenever this step is active, whether a branch
                                // fired or not.
                                text += "\n" +
                                        "\t\treturn;" + "\n" + "\t}";
                            }
                            if (s.link_output_type == Grafcet_Design.LinkType.divergence_and)
                            {
                                text += "\n" +
                                    "\tif((X" + s.step_number.ToString() + " == 1) && (" + s.condition_list[0] + "))" + "\n" +
                                    "\t{";
                                text += "\n" + "\t\tX" + s.step_number.ToString() + " = 0;";
                                foreach (int link_output in s.link_output_number)
                                {
                                    text += "\n" + "\t\tX" + link_output.ToString() + " = 1;";
                                }
                                text += "\n" + "\t\treturn;" + "\n" + "\t}";
                            }
                            text += "\n";
                            checkStep.Add(s.step_number);
                        }
                    }
                    text += "\n" + "}" + "\n";
                } 
                return text;
            }
            /// <summary>
            /// Emits datapath{parent_number} per node. Each if has no braces, so it governs only
            /// the action call on the following line.
            /// </summary>
            public static String GetDatapath(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";
                foreach(Grafcet_Design.GrafcetNode g in gn)
                {
                    // In String.Format, "{{" yields a single brace; the closing brace below is
                    // added by plain concatenation and needs no escaping.
                    text += String.Format("void datapath{0}()" + "\n" + "{{" + "\n", g.parent_number);
                    foreach(Grafcet_Design.Step s in g.grafcet)
                    {
                        text += "if(X" + s.step_number.ToString() + " == 1)";
                        text += "\n" + s.step_action + "();" + "\n";
                    }
                    text += "}" + "\n";
                }
                return text;
            }
            /// <summary>
            /// Emits one C function per step, named by its action. Macro steps also call
            /// datapath{n} and grafcet{n} of their sub grafcet and print its flags, using the same
            /// format-then-arguments layout as GetMain.
            /// </summary>
            public static String GetAction(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";
                foreach (Grafcet_Design.GrafcetNode g in gn)
                {

                    foreach (Grafcet_Design.Step s in g.grafcet)
                    {
                        text += "void " + s.step_action + "()" + "\n" + "{" + "\n";
                        text += "printf(\"" + s.step_action + " activate !!" + "\\n" + "\");" + "\n";
                        if (s.step_type == Grafcet_Design.StepType.sub_grafcet)
                        {
                            text += String.Format("datapath{0}();" + "\n", s.step_number);
                            text += String.Format("grafcet{0}();" + "\n", s.step_number);
                            text += "printf(\"";
                            bool first = true;
                            foreach (Grafcet_Design.Step sub_s in s.sub_grafcet)
                            {
                                if (first)
                                {
                                    text += String.Format("X{0} = %d", sub_s.step_number);
                                    first = false;
                                }
                                else
                                {
                                    text += String.Format(",X{0} = %d", sub_s.step_number);
                                }
                            }
                            text += "\\n" + "\"";
                            foreach (Grafcet_Design.Step sub_s in s.sub_grafcet)
                            {
                                text += String.Format(",X{0} ", sub_s.step_number);
                            }
                            text += ");" + "\n";
                        }
                        text += "}" + "\n";
                    }
                }
                return text;
            }
        }
        /// <summary>
        /// Produces VHDL: a clocked grafcet process that holds step flags as std_logic signals,
        /// plus a datapath process. Sub grafcets become separate entities that report back through
        /// X{n}_finish signals.
        /// </summary>
        public static class VHDL
        {
            public static String GetHeader()
            {
                String text = "";

                text += "library ieee;" + "\n";
                text += "use ieee.std_logic_1164.ALL;" + "\n";
                text += "use ieee.std_logic_arith.ALL;" + "\n";
                text += "use ieee.std_logic_unsigned.ALL;" + "\n";

                return text;
            }
            /// <summary>
            /// Emits a fixed entity named main whose only ports are clk and rst.
            /// </summary>
            public static String GetEntity(List<Grafcet_Design.Step> sl)
            {
                String text = "";

                text += "\n";
                text += "entity main is" + "\n";
                text += "port(" + "\n";

                text += "\tclk\t:\tin std_logic;" + "\n";
                text += "\trst\t:\tin std_logic" + "\n";
                text += ");";

                text += "end main;" + "\n";

                return text;
            }
            /// <summary>
            /// Emits a named entity whose ports are the given pins, then clk, then rst. The last
            /// port has no semicolon because VHDL separates port entries rather than terminating
            /// them.
            /// </summary>
            public static String GetEntity(String entity_name, List<Grafcet_Design.Step> sl, List<EntityPin> epl)
            {
                String text = "";

                text += "\n";
                text += "entity "+ entity_name +" is" + "\n";
                text += "port(" + "\n";

                foreach (EntityPin ep in epl)
                {
                    // Each pin supplies its own direction and type text, which are written as
                    // given.
                    text += "\t" + ep.name + "\t:\t" + ep.direction + " " + ep.type + ";" + "\n";
                }
                text += "\tclk\t:\tin std_logic;" + "\n";
                // Any entity other than "Main" (the comparison is case-sensitive) is a sub grafcet
                // and gains an activation input and a finish buffer named after its macro step. A
                // first step numbered 30 gives X3 and X3_finish. Buffer mode lets the entity read
                // back the finish flag it drives.
                if(entity_name != "Main")
                {
                    text += "\tX" + sl[0].step_number / 10 + "\t:\tin std_logic;" + "\n";
                    text += "\tX" + sl[0].step_number / 10 + "_finish" + "\t:\tbuffer std_logic;" + "\n";
                }
                text += "\trst\t:\tin std_logic" + "\n";

                text += ");";

                text += "end " + entity_name + ";" + "\n";

                return text;
            }
            /// <summary>
            /// Builds the architecture for the fixed main entity: X0 is declared at '1' and every
            /// step with a nonzero number at '0', then the grafcet and datapath processes are
            /// appended.
            /// </summary>
            public static String GetArchitecture(List<Grafcet_Design.Step> sl)
            {
                String text = "";

                text += "\n";

                text += "architecture arch of main is" + "\n";
                text += "\tsignal X0 : std_logic := '1';" + "\n";
                text += "\tsignal ";
                bool first = true;
                foreach(Grafcet_Design.Step s in sl)
                {
                    String num = s.step_number.ToString();
                    if (s.step_number != 0)
                    {
                        if (first)
                        {
                            text += "X" + num;
                            first = false;
                        }
                        else
                        {
                            text += ", X" + num;
                        }
                    }
                }

                text += " : std_logic := '0';" + "\n";

                text += "begin" + "\n";

                text += GetGrafcet(sl);

                text += GetDatapath(sl);

                text += "end arch;";

                return text;
            }
            /// <summary>
            /// Builds the architecture for a named entity. It declares, per component, a local
            /// finish signal and a component whose ports match what GetEntity writes for a sub
            /// grafcet. Register signals and step flags follow, then each component is instantiated
            /// and the two processes are appended.
            /// </summary>
            public static String GetArchitecture(String entity_name, List<Grafcet_Design.Step> sl, List<Register> rl, List<Component> cl)
            {
                String text = "";

                text += "\n";

                text += "architecture arch of " + entity_name + " is" + "\n";
                foreach (Component c in cl)
                {
                    // The finish flag is declared in the parent, so the instance's buffer port has
                    // a signal to drive and the parent's own process can read it.
                    text += "\tsignal X" + c.active_number + "_finish" + "\t:\t std_logic := '0';" + "\n";
                    text += "\tcomponent " + c.sub_grafcet + " port (" + "\n";
                    foreach (ComponentPin cp in c.component_pin_list)
                    {
                        text += "\t\t" + cp.name + " : " + cp.direction + "\t" + cp.type + ";" + "\n";
                    }
                    text += "\t\tclk : in\tstd_logic;" + "\n";
                    text += "\t\tX" + c.active_number + "\t:\tin std_logic;";
                    text += "\n" + "\t\tX" + c.active_number + "_finish" + "\t:\tbuffer std_logic;" + "\n";
                    text += "\t\trst : in\tstd_logic" + "\n" + "\t"+"); " +"\n"+"\tend component;" + "\n";

                }
                foreach (Register r in rl)
                {
                    text += "\tsignal " + r.name + " : " + r.type + ";" + "\n";
                }

                text += "\tsignal ";
                bool first = true;
                // The first step in the list starts at '1' whatever its number. The loop below
                // declares the rest at '0', skipping any step that shares the first step's number.
                text += "X" + sl[0].step_number + " : std_logic := '1';" + "\n" + "\tsignal ";


                foreach (Grafcet_Design.Step s in sl)
                {
                    if (sl[0].step_number != s.step_number)
                    {
                        String num = s.step_number.ToString();
                        if (first)
                        {
                            text += "X" + num;
                            first = false;
                        }
                        else
                        {
                            text += ", X" + num;
                        }

                    }
                }
                text += " : std_logic := '0';" + "\n";

                text += "begin" + "\n";
                foreach (Component c in cl)     //call subcircuit instance
                {
                    text += "\tInst_" + c.sub_grafcet + " : " + c.sub_grafcet + " port map(" + "\n";
                    foreach (ComponentPin cp in c.component_pin_list)
                    {
                        text += "\t\t" + cp.name + " => " + cp.connection_pin + "," + "\n";
                    }

                    text += "\t\tclk => clk," + "\n";
                    // The activation input is wired to the parent's step signal of the same name,
                    // X{active_number}, so the sub grafcet sees when its macro step is active.
                    text += "\t\tX" + c.active_number + " => X" + c.active_number + "," + "\n";
                    text += "\t\tX" + c.active_number + "_finish" + " => X" + c.active_number + "_finish" + "," + "\n";
                    text += "\t\trst => rst" + "\n";
                    text += "\t);" + "\n";
                }

                text += GetGrafcet(sl);
                text += GetDatapath(sl);
                text += "end arch;";

                return text;
            }
            /// <summary>
            /// Emits the grafcet process. Reset asynchronously sets the first listed step to '1'
            /// and the rest to '0'. On each rising clock edge, a single if/elsif chain fires at
            /// most one transition: the first satisfied one in list order.
            /// </summary>
            public static String GetGrafcet(List<Grafcet_Design.Step> sl)
            {

                String text = ""; // Grafcet string
                List<int> checkList = new List<int>();

                // rst is in the sensitivity list because reset is tested outside the clock edge
                // and must take effect at once.
                text += "\tgrafcet : process(clk , rst)" + "\n";
                text += "\tbegin" + "\n";

                text += "\t" + "if rst = '1' then" + "\n" + "\t\t";
                bool first = true;
                foreach (Grafcet_Design.Step s in sl)
                {
                    if (first)
                    {
                        text += "X" + s.step_number.ToString() + " <= '1';";
                        first = false;
                    }
                    else
                    {
                        text += "X" + s.step_number.ToString() + " <= '0'; ";
                    }

                }
                text += "\n";
                text += "\t" + "elsif clk' event and clk = '1' then" + "\n";

                first = true;
                foreach (Grafcet_Design.Step s in sl)
                {
                    if (!checkList.Contains(s.step_number))
                    {
                        // The first emitted branch opens with "if"; later ones write "els" first,
                        // so the following "if" becomes "elsif" and every transition stays in one
                        // chain.
                        if (first)
                        {
                            text += "\n" + "\t";
                            first = false;
                        }
                        else
                        {
                            text += "\n" + "\tels";
                        }

                        if (s.link_output_type == Grafcet_Design.LinkType.track)
                        {
                            text += "if X" + s.step_number.ToString() + " = '1' and " + s.condition_list[0] + " then" + "\n" + "\t";

                            text += "\n" + "\t\t" + "X" + s.step_number.ToString() + " <= '0';";
                            // A target of 10 or above that is divisible by 10 is the initial step
                            // of this sub grafcet. Rather than loop back to it, the branch raises
                            // X{n/10}_finish so the parent can move on. Example: step 33 linking
                            // to 30 sets X3_finish <= '1' instead of X30.
                            if (s.link_output_number[0] >= 10 && s.link_output_number[0] % 10 == 0)
                            {
                                text += "\n" + "\t\t" + "X" + (s.step_number / 10).ToString() + "_finish <= '1';" + "\n" + "\t" + "\n" + "\t";
                            }
                            else
                            {
                                text += "\n" + "\t\t" + "X" + s.link_output_number[0].ToString() + " <= '1';" + "\n" + "\t" + "\n" + "\t";
                            }
                        }
                        if (s.link_output_type == Grafcet_Design.LinkType.convergence_or)
                        {
                            Grafcet_Design.Step nextStep = sl[s.link_output_number[0] % 10];

                            // The flag is reused here. The chain prefix for the first input was
                            // already written above, so the first input adds nothing and each
                            // later input adds "els", giving one elsif per input step. After this
                            // block, first stays false for the outer chain.
                            first = true;
                            foreach (int link_input in nextStep.link_input_number)
                            {
                                if (first)
                                {
                                    text += "";
                                    first = false;
                                }
                                else{text += "\n"+"\tels";}

                                // Each input's condition is the first condition of the step at
                                // index link_input % 10, the same positional rule used for the
                                // target.
                                text += "if X" + link_input.ToString() + " = '1' and " + sl[link_input%10].condition_list[0] + " then";
                                text += "\n" + "\t" + "\n" + "\t\t" + "X" + link_input.ToString() + " <= '0';";
                                if (nextStep.step_number >= 10 && nextStep.step_number % 10 == 0)
                                {
                                    text += "\n" + "\t\t" + "X" + (nextStep.step_number / 10).ToString() + "_finish <= '1';" + "\n" + "\t" + "\n" + "\t";
                                }
                                else
                                {
                                    text += "\n" + "\t\t" + "X" + nextStep.step_number.ToString() + " <= '1';";
                                }
                                text += "\n" + "\t" + "\n" + "\t" + "\n";
                                checkList.Add(link_input);
                            }
                        }
                        if (s.link_output_type == Grafcet_Design.LinkType.convergence_and)
                        {
                            Grafcet_Design.Step nextStep = sl[s.link_output_number[0] % 10];
                                // Opens the AND test directly, because the "if" or "elsif" prefix
                                // for this branch was written above.
                                text += "if ";
                            int count = 0;
                            foreach (int link_input in nextStep.link_input_number)
                            {
                                if (count == 0)
                                {
                                    text += "X" + link_input.ToString() + " = '1'";
                                }
                                else
                                {
                                    text += " and X" + link_input.ToString() + " = '1'";
                                }

                                checkList.Add(link_input);
                                count++;
                            }
                            text += " and " + s.condition_list[0];
                            text += " then" + "\n" + "\t";
                            foreach (int link_input in nextStep.link_input_number)
                            {
                                text += "\n" + "\t\t" + "X" + link_input.ToString() + " <= '0';";
                            }
                            // Same finish rule as for a plain link: a join into an initial step
                            // numbered 10 or above signals the parent instead of reactivating that
                            // step.
                            if (nextStep.step_number >= 10 && nextStep.step_number % 10 == 0)
                            {
                                text += "\n" + "\t\t" + "X" + (nextStep.step_number / 10).ToString() + "_finish <= '1';" + "\n" + "\t" + "\n" + "\t";
                            }
                            else
                            {
                                text += "\n" + "\t\t" + "X" + nextStep.step_number.ToString() + " <= '1';" + "\n" + "\t" + "\n" + "\t";
                            }
                        }
                        if (s.link_output_type == Grafcet_Design.LinkType.divergence_or)
                        {
                            int count = 0;
                            // The outer branch tests only that the step is active. The nested
                            // if/elsif picks the output whose condition, paired by index with
                            // link_output_number, holds first.
                            text += "if X" + s.step_number.ToString() + " = '1' then" + "\n" +"\t" ;
                            foreach (int link_output in s.link_output_number)
                            {
                                if (count == 0)
                                {
                                    text += "\n" + "\t\tif " + s.condition_list[0] + " then" + "\n" + "\t\t" + "\n";
                                    text += "\t\t\t" + "X" + s.step_number + " <= '0';";
                                    if ((s.link_output_number[count] >= 10 && s.link_output_number[count] % 10 == 0))
                                    {
                                        text += "\n" + "\t\t" + "X" + (s.link_output_number[count] / 10).ToString() + "_finish <= '1';" + "\n" + "\t" + "\n" + "\t";
                                    }
                                    else
                                    {
                                        text += "\n" + "\t\t\t" + "X" + s.link_output_number[count] + " <= '1'; ";
                                    }

                                }
                                else
                                {
                                    text += "\n" + "\t\t" + "elsif " + s.condition_list[count] + "  then" + "\n" + "\t\t" + "\n";
                                    text += "\t\t\t" + "X" + s.step_number + " <= '0';";
                                    if ((s.link_output_number[count] >= 10 && s.link_output_number[count] % 10 == 0))
                                    {
                                        text += "\n" + "\t\t" + "X" + (s.link_output_number[count] / 10).ToString() + "_finish <= '1';" + "\n" + "\t" + "\n" + "\t";
                                    }
                                    else
                                    {
                                        text += "\n" + "\t\t\t" + "X" + s.link_output_number[count] + " <= '1'; ";
                                    }
                                    
                                }
                                text += "\n" + "\t\t";
                                count++;
                            }
                            // Closes only the nested chain; the outer branch stays part of the
                            // main chain and is closed by the first final end if.
                            text += "\n" +"\t\tend if;"+ "\n" + "\t";

                        }
                        if (s.link_output_type == Grafcet_Design.LinkType.divergence_and)
                        {
                            // All outputs share the single condition, and each output that is an
                            // initial step of 10 or above is replaced by its finish signal, as
                            // with a plain link.
                            text += "if X" + s.step_number.ToString() + " = '1' and " + " " + s.condition_list[0] + " then" + "\n" + "\t";
                            text += "\n" + "\t\t" + "X" + s.step_number.ToString() + " <= '0';";
                            foreach (int link_output in s.link_output_number)
                            {
                                if (link_output >= 10 && link_output % 10 == 0)
                                {
                                    text += "\n" + "\t\t" + "X" + (link_output / 10).ToString() + "_finish <= '1';" + "\n" + "\t" + "\n" + "\t";
                                }
                                else
                                {
                                    text += "\n" + "\t\t" + "X" + link_output.ToString() + " <= '1';" ;
                                }
                                
                            }
                            text += "\n" + "\t" + "\n" + "\t";
                        }


                        // Marking after the branch keeps a convergence that lists this step as an
                        // input from writing it again.
                        checkList.Add(s.step_number);
                        text += "\n";

                    }
                
                }
                // Only sub grafcets get this last branch, when the first step is 10 or above (20
                // gives parent 2). Once the finish flag is set and no earlier transition fires on
                // a clock edge, the flag is cleared and the initial step reactivated, so the sub
                // grafcet restarts.
                if (sl[0].step_number / 10 != 0)
                {
                    text += "\n" + "\t" + "elsif X" + (sl[0].step_number / 10).ToString() + "_finish = '1' then" + "\n";
                    text += "\t\t" +"X"+(sl[0].step_number / 10).ToString() + "_finish <= '0';"+ "\n";
                    text += "\t\t" + "X" + sl[0].step_number +"<='1';"+ "\n";

                }
                // The first end if closes the chain of transitions; the second closes the
                // rst/clock if that encloses it.
                text += "\t" + "end if;" + "\n";
                text += "\t" + "end if;" + "\n";
                text += "\t" + "end process grafcet;" + "\n";
                return text;
            }

            /// <summary>
            /// Emits a clocked process with one if/elsif branch per step in list order, so on each
            /// edge only the first active step's branch is taken. Each branch body is a VHDL
            /// comment line holding the action name.
            /// </summary>
            public static String GetDatapath(List<Grafcet_Design.Step> sl)
            {
                String text = "";
                {
                    //輸出 Datapath
                    text += "\t datapath : process(clk)" + "\n";
                    text += "\t\t" + "begin" + "\n";
                    text += "\t\t" + "if clk' event and clk = '1' then " + "\n";

                    bool first = true;
                    foreach (Grafcet_Design.Step s in sl)
                    {
                        if (first)
                        {
                            text += "\t\t\t";
                            first = false;
                        }
                        else
                        {
                            // Prefixing "els" to the "if" below turns every branch after the first
                            // into an elsif of the same chain.
                            text += "\t\t\t" + "els";
                        }
                        text += "if X" + s.step_number.ToString() + " = '1' then" + "\n";

                        text += "\t\t\t\t--" + s.step_action + "\n";
                    }

                    text += "\t\t\t" + "end if;" + "\n";
                    text += "\t\t" + "end if;" + "\n";
                    text += "\t" + "end process datapath;" + "\n";



                }
                return text;
            }
            /// <summary>
            /// Writes the same text as C.GetAction: one function per step, named by its action,
            /// with macro steps calling their sub grafcet's datapath and grafcet functions and
            /// printing its flags.
            /// </summary>
            public static String GetAction(List<Grafcet_Design.GrafcetNode> gn)
            {
                String text = "";
                foreach (Grafcet_Design.GrafcetNode g in gn)
                {

                    foreach (Grafcet_Design.Step s in g.grafcet)
                    {
                        text += "void " + s.step_action + "()" + "\n" + "{" + "\n";
                        text += "printf(\"" + s.step_action + " activate !!" + "\\n" + "\");" + "\n";
                        if (s.step_type == Grafcet_Design.StepType.sub_grafcet)
                        {
                            text += String.Format("datapath{0}();" + "\n", s.step_number);
                            text += String.Format("grafcet{0}();" + "\n", s.step_number);
                            text += "printf(\"";
                            bool first = true;
                            foreach (Grafcet_Design.Step sub_s in s.sub_grafcet)
                            {
                                if (first)
                                {
                                    text += String.Format("X{0} = %d", sub_s.step_number);
                                    first = false;
                                }
                                else
                                {
                                    text += String.Format(",X{0} = %d", sub_s.step_number);
                                }
                            }
                            text += "\\n" + "\"";
                            foreach (Grafcet_Design.Step sub_s in s.sub_grafcet)
                            {
                                text += String.Format(",X{0} ", sub_s.step_number);
                            }
                            text += ");" + "\n";
                        }
                        text += "}" + "\n";
                    }

                }
                return text;
            }
        }

    }
}
