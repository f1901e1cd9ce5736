/*
 * Models a GRAFCET chart as a tree of steps and converts it between three forms. The forms are
 * nested Step objects in step_list, a flat list of GrafcetNode entries (one per step list, found
 * by level and index or by path), and JsonStep records serialized with Newtonsoft.Json.
 * StepListToGrafcetNode flattens the tree into grafcet_node_list, GrafcetNodeToStepList rebuilds
 * it, and GrafcetToJson runs that rebuild before serializing whenever nodes exist. The JSON
 * constructor parses text and then converts it, and OptimizeStepList renumbers and relinks the
 * steps of one node in place. Enums are stored as strings by their position in link_type_string
 * and step_type_string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Newtonsoft.Json;

namespace Grafcet_Design
{
    /// <summary>
    /// One step list of the flattened tree; StepListToGrafcetNode stores the tree's own list object
    /// in grafcet, so edits through a node also change the steps reached from step_list.
    /// </summary>
    public class GrafcetNode
    {
        public List<Step> grafcet;
        public int level;
        public int index;
        /// <summary>
        /// Step number of the sub_grafcet step that owns this list, 0 for the root built by
        /// StepListToGrafcetNode; OptimizeStepList also uses it as the base for step numbers.
        /// </summary>
        public int parent_number;
        /// <summary>
        /// Only set by the five-argument constructor; nodes made by StepListToGrafcetNode keep null
        /// here.
        /// </summary>
        public string fullpath;

        //コンストラクタ
        public GrafcetNode(int depth, int number, int pre_number, List<Step> g)
        {
            grafcet = g;
            level = depth;
            index = number;
            parent_number = pre_number;
        }
        public GrafcetNode(int depth, int number, int pre_number, string full_path, List<Step> g)
        {
            grafcet = g;
            level = depth;
            index = number;
            parent_number = pre_number;
            fullpath = full_path;
        }
    }
    // JSONで扱えるようにするために STEP を再定義
    public class JsonStep
    {
        public int StepNumber { get; set; }          // ステップの識別番号
        public string StepType { get; set; }         // ステップのタイプ（初期ステップ、通常ステップ、上位ステップ）
        public string StepAction { get; set; }       // ステップの動作（主にプログラムの内容）
        public List<string> LinkInputType { get; set; } //　このステップに入ってくるの節の種類
        public string LinkOutputType { get; set; } // このステップから出ていく節の種類
        public List<int> LinkInputNumber { get; set; } //　このステップに入ってくるの節のつながっているステップの識別番号 
        public List<int> LinkOutputNumber { get; set; } // このステップから出ていく節のつながっているステップの識別番号　
        public List<string> Condition { get; set; } // 条件式
        /// <summary>
        /// GrafcetToJsonRecursion writes an empty list for leaf steps; JsonToGrafcetRecursion
        /// iterates this list, so it must be present when reading.
        /// </summary>
        public List<JsonStep> SubGrafcet { get; set; } //下位のグラフセットのリスト
    }

    /// <summary>
    /// Tree node of the chart: a step whose step_type is sub_grafcet owns a child list in
    /// sub_grafcet, and links to other steps are held as step numbers, not references.
    /// </summary>
    public class Step
    {
        //ステップのタイプ
        public StepType step_type;

        //ステップの動作
        public string step_action;

        //ステップの識別番号
        public int step_number;

        //入力する節の種類
        public List<LinkType> link_input_type;

        //出力する節の種類
        public LinkType link_output_type;

        //入力する節の識別番号
        public List<int> link_input_number;

        //出力する節の識別番号
        public List<int> link_output_number;

        // 条件式の配列
        public List<string> condition_list;

        // 下位のグラフセット
        public List<Step> sub_grafcet;

    }


    //GrafCetに必要な情報
    public class Grafcet
    {
        // ステップのリスト
        public List<Step> step_list;

        // JSON用ステップのリスト（GrafCetの情報をテキストファイルに保存するときに使う）
        public List<JsonStep> json_step_list;

        //各ステップの入出力点の座標を格納する辞書
        public Dictionary<int, Point> step_input_point;
        /// <summary>
        /// Keyed by step number like step_input_point; ParmInitial replaces both with empty
        /// dictionaries.
        /// </summary>
        public Dictionary<int, Point> step_output_point;

        //各ステップが終了したかどうかを確認するチェッカー
        public Dictionary<int, bool> step_finish_check;

        //各グラフセットノード
        public List<GrafcetNode> grafcet_node_list;

        //リンクタイプの文字配列
        public List<string> link_type_string = new List<string> { "track", "divergence_and", "convergence_and", "divergence_or", "convergence_or", "none" };

        //　ステップタイプの文字配列
        public List<string> step_type_string = new List<string> { "initial", "normal", "sub_grafcet" };

        //　JSON文字列
        string grafcet_json;

        // コンストラクタ
        public Grafcet()
        {
            step_list = new List<Step>();
            json_step_list = new List<JsonStep>();
            grafcet_node_list = new List<GrafcetNode>();
            ParmInitial();
            grafcet_json = "";
        }
        public Grafcet(string json)
        {
            step_list = new List<Step>();
            json_step_list = new List<JsonStep>();
            grafcet_node_list = new List<GrafcetNode>();
            // Runs before the JSON is parsed, so step_finish_check is built from the still-empty
            // step_list.
            ParmInitial();
            grafcet_json = json;
            // JsonToGrafcet reads the json_step_list that TextToJson fills, so the order of these
            // two calls matters.
            TextToJson();
            JsonToGrafcet();
        }
        public Grafcet(List<Step> sl)
        {
            step_list = sl;
            json_step_list = new List<JsonStep>();
            grafcet_node_list = new List<GrafcetNode>();
            ParmInitial();
            // grafcet_node_list is still empty here, so GrafcetToJson serializes sl directly
            // without a node rebuild.
            grafcet_json = GrafcetToJson();
        }

        public void ParmInitial()
        {
            step_input_point = new Dictionary<int, Point>();
            step_output_point = new Dictionary<int, Point>();
            StepFinishInitial();
        }
        private void StepFinishInitial()
        {
            step_finish_check = new Dictionary<int, bool>();
            foreach (Step buff in step_list)
            {
                // Only top-level steps get a flag, as sub-grafcet lists are not walked; a repeated
                // step number makes Dictionary.Add throw ArgumentException.
                step_finish_check.Add(buff.step_number, false);
            }
        }

        /// <summary>
        /// Returns the node's own list for the first match on both level and index, or a new empty
        /// list when none matches. Because index counts sub_grafcet siblings within each parent
        /// list, nodes under different parents can share level and index, and only the first one is
        /// found.
        /// </summary>
        public List<Step> SelectStepList(int level, int index)
        {
            List<Step> sl = new List<Step>();
            foreach (GrafcetNode gn in grafcet_node_list)
            {
                if (gn.level == level && gn.index == index)
                {
                    sl = gn.grafcet;
                    break;
                }
            }
            return sl;
        }
        /// <summary>
        /// Exact string comparison; a null argument matches nodes whose fullpath was never set.
        /// </summary>
        public List<Step> SelectStepListAdvance(string fullpath)
        {
            List<Step> sl = new List<Step>();
            foreach (GrafcetNode gn in grafcet_node_list)
            {
                if(gn.fullpath==fullpath)
                {
                    sl=gn.grafcet;
                    break;
                }
            }
            return sl;
        }
        /// <summary>
        /// Position in grafcet_node_list, or -1; with nodes (0,0), (1,0), (1,1), asking for level 1
        /// and index 1 returns 2.
        /// </summary>
        public int GetGrafcetNodeIndex(int level,int index)
        {
            int retindex = 0;
            foreach (GrafcetNode gn in grafcet_node_list)
            {
                if (gn.level == level && gn.index == index)
                {
                    return retindex;
                }
                retindex++;
            }
            return -1;
        }
        public int GetGrafcetNodeIndexAdvance(string fullpath)
        {
            int retindex = 0;
            foreach(GrafcetNode gn in grafcet_node_list)
            {
                if(gn.fullpath==fullpath)
                {
                    return retindex;
                }
                retindex++;
            }
            return -1;
        }
        /// <summary>
        /// Starts from the root node at level 0, index 0; without one, SelectStepList yields an
        /// empty list and step_list becomes empty.
        /// </summary>
        public void GrafcetNodeToStepList()
        {
            int level = 0;
            int index = 0;
            List<Step> grafcet = SelectStepList(level, index);
            step_list = GrafcetNodeToStepListRecursion(grafcet, level);
        }
        /// <summary>
        /// For each sub_grafcet step, takes the first node one level deeper whose parent_number
        /// equals the step's number, ignoring index, and recurses into it. Steps are changed in
        /// place and sl itself is returned; a sub_grafcet step with no matching node gets an empty
        /// child list.
        /// </summary>
        private List<Step> GrafcetNodeToStepListRecursion(List<Step> sl, int level)
        {
            int index = 0;
            for (int c = 0; c < sl.Count; c++)
            {
                if (sl[c].step_type == StepType.sub_grafcet)
                {
                    List<Step> grafcet_list = new List<Step>();
                    foreach (GrafcetNode gn in grafcet_node_list)
                    {

                        if (sl[c].step_number == gn.parent_number && gn.level == level + 1)
                        {
                            grafcet_list = gn.grafcet;
                            break;
                        }
                    }
                    sl[c].sub_grafcet = GrafcetNodeToStepListRecursion(grafcet_list, level + 1);
                    index++;
                }
            }
            return sl;
        }
        /// <summary>
        /// On a parse exception the error is printed and json_step_list keeps its previous value.
        /// </summary>
        public void TextToJson()
        {
            try
            {
                json_step_list = JsonConvert.DeserializeObject<List<JsonStep>>(grafcet_json);

                foreach (JsonStep step in json_step_list)
                {
                    Console.WriteLine(step.StepAction);
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }
        /// <summary>
        /// Strings for the enums come from their integer values, and a null sub list becomes an
        /// empty list. The number and condition lists are assigned, not copied, and link_input_type
        /// must not be null.
        /// </summary>
        public List<JsonStep> GrafcetToJsonRecursion(List<Step> SL)
        {
            if (SL == null)
            {
                return new List<JsonStep>();
            }
            List<JsonStep> json_s = new List<JsonStep>();
            foreach (Step s in SL)
            {
                List<string> link_list = new List<string>();
                foreach (LinkType l in s.link_input_type)
                {
                    // A LinkType whose integer value is 3 becomes "divergence_or".
                    link_list.Add(link_type_string[(int)l]);
                }
                JsonStep js = new JsonStep
                {
                    StepNumber = s.step_number,
                    StepType = step_type_string[(int)s.step_type],
                    StepAction = s.step_action,
                    LinkInputType = link_list,
                    LinkOutputType = link_type_string[(int)s.link_output_type],
                    LinkInputNumber = s.link_input_number,
                    LinkOutputNumber = s.link_output_number,
                    Condition = s.condition_list,
                    SubGrafcet = GrafcetToJsonRecursion(s.sub_grafcet)
                };
                json_s.Add(js);

            }
            return json_s;
        }
        public string GrafcetToJson()
        {
            // When nodes exist they are taken as the current data, so edits made through node
            // lists reach the JSON.
            if (grafcet_node_list.Count != 0)
            {
                GrafcetNodeToStepList();
            }
            json_step_list = GrafcetToJsonRecursion(step_list);
            return JsonConvert.SerializeObject(json_step_list);
        }
        public void JsonToGrafcet()
        {
            // Only step_list is replaced; grafcet_node_list and step_finish_check stay as they
            // were.
            step_list = JsonToGrafcetRecursion(json_step_list);
        }
        public List<Step> JsonToGrafcetRecursion(List<JsonStep> json_step)
        {
            List<Step> s_list = new List<Step>();
            foreach (JsonStep json_s in json_step)
            {
                // Fields whose string matches no entry keep their defaults: step_type and
                // link_output_type stay at enum value 0, and unknown input strings are dropped, so
                // link_input_type can end up shorter than link_input_number.
                Step s = new Step();
                //ステップ番号
                s.step_number = json_s.StepNumber;

                //ステップ作動
                s.step_action = json_s.StepAction;

                //ステップタイプ
                for (int c = 0; c < step_type_string.Count; c++)
                {
                    if (json_s.StepType == step_type_string[c])
                    {
                        s.step_type = (StepType)c;
                        break;
                    }
                }

                //出力節タイプ
                for (int c = 0; c < link_type_string.Count; c++)
                {
                    if (json_s.LinkOutputType == link_type_string[c])
                    {
                        s.link_output_type = (LinkType)c;
                        break;
                    }
                }

                //入力節タイプ
                s.link_input_type = new List<LinkType>();
                // LinkInputType must be present; "convergence_and" is entry 2 and becomes
                // (LinkType)2.
                foreach (string sj in json_s.LinkInputType)
                {
                    for (int c = 0; c < link_type_string.Count; c++)
                    {
                        if (sj == link_type_string[c])
                        {
                            s.link_input_type.Add((LinkType)c);
                            break;
                        }
                    }
                }


                //入力節の識別番号
                s.link_input_number = json_s.LinkInputNumber;

                //出力節の識別番号
                s.link_output_number = json_s.LinkOutputNumber;

                //条件式
                s.condition_list = json_s.Condition;

                //下位のグラフセット
                s.sub_grafcet = JsonToGrafcetRecursion(json_s.SubGrafcet);
                s_list.Add(s);
            }
            return s_list;
        }

        /// <summary>
        /// Flattens step_list into a fresh grafcet_node_list in pre-order, starting with the root
        /// list as level 0, index 0, parent 0.
        /// </summary>
        public void StepListToGrafcetNode()
        {
            grafcet_node_list = new List<GrafcetNode>();
            int level = 0;
            int index = 0;
            int pre_number = 0;
            StepListToGrafcetNodeRecursion(level, index, pre_number, step_list);
        }
        private void StepListToGrafcetNodeRecursion(int level, int index, int pre_number, List<Step> sl)
        {
            // Each node is added before its children; root steps 1 and 2, both sub_grafcet, give
            // (0,0,0), then (1,0,1) with its descendants, then (1,1,2).
            grafcet_node_list.Add(new GrafcetNode(level, index, pre_number, sl));
            // Restarts the count for this list's children, whatever index was passed in.
            index = 0;
            foreach (Step s in sl)
            {
                if (s.step_type == StepType.sub_grafcet)
                {
                    // A null child list here would fail at the foreach of the nested call.
                    StepListToGrafcetNodeRecursion(level + 1, index, s.step_number, s.sub_grafcet);
                    index++;
                }
            }
        }
        /// <summary>
        /// For the node whose fullpath matches, renumbers each step to parent_number * 10 +
        /// position and rebuilds each step's input links from the other steps' output lists. It
        /// also gives sub_grafcet steps a non-null child list and every step a non-null
        /// link_input_type. A matching node must exist, because selectIndex is used unchecked.
        /// </summary>
        public void OptimizeStepList(string fullpath)
        {
            int selectIndex = 0;
            foreach (GrafcetNode eachnode in grafcet_node_list)
            {
                if (eachnode.fullpath == fullpath)
                {
                    break;
                }
                selectIndex++;
            }
            for (int j = 0; j < grafcet_node_list[selectIndex].grafcet.Count; j++)
            {
                for (int i = 0; i < grafcet_node_list[selectIndex].grafcet.Count; i++)
                {
                    // num is the number expected at position i; with parent_number 3 and i = 2,
                    // num is 32, and any step listing 32 in link_output_number feeds the step at
                    // position 32 % 10 = 2.
                    int num = grafcet_node_list[selectIndex].parent_number * 10 + i;
                    // The first feeder found for a target replaces its old input lists and later
                    // ones append; a target with no feeder keeps its previous inputs.
                    bool flag = true;
                    int count = 0;
                    foreach (Step js in grafcet_node_list[selectIndex].grafcet)
                    {
                        // Renumbering happens during the scan, so the recorded input number is the
                        // new one; link_output_number is not renumbered, must not be null, and
                        // must already follow the parent_number * 10 + position scheme.
                        js.step_number = grafcet_node_list[selectIndex].parent_number * 10 + count;

                        if (js.step_type == StepType.sub_grafcet && js.sub_grafcet == null)
                        {
                            js.sub_grafcet = new List<Step>();
                        }

                        if (js.link_input_type == null)
                        {
                            js.link_input_type = new List<LinkType>();
                        }

                        if (js.link_output_number.Contains(num))
                        {
                            if (flag)
                            {
                                grafcet_node_list[selectIndex].grafcet[num % 10].link_input_type = new List<LinkType>();
                                grafcet_node_list[selectIndex].grafcet[num % 10].link_input_type.Add(js.link_output_type);
                                grafcet_node_list[selectIndex].grafcet[num % 10].link_input_number = new List<int>();
                                grafcet_node_list[selectIndex].grafcet[num % 10].link_input_number.Add(js.step_number);
                                flag = false;
                            }
                            else
                            {
                                grafcet_node_list[selectIndex].grafcet[num % 10].link_input_type.Add(js.link_output_type);
                                grafcet_node_list[selectIndex].grafcet[num % 10].link_input_number.Add(js.step_number);
                            }
                        }
                        count++;
                    }
                }
            }
            
        }
    }



}
