/*
 * Lays out and draws a Grafcet chart on a GDI+ Graphics surface, walking its steps depth-first
 * from the first entry of grafcet.step_list. RefreshFrame seeds the first step's input and output
 * points and calls LinkTransfer. LinkTransfer draws the step box and hands off to StepTransfer,
 * which draws the outgoing link chosen by link_output_type. Each link drawer records the next
 * step's points in the shared grafcet dictionaries and recurses through LinkTransfer, while
 * step_finish_check stops revisits and a convergence waits until every input step has an output
 * point. ComputeGrafcet repeats the placement walk through LinkToStep and the Compute* methods,
 * which record points but draw no boxes, bars or text.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace Grafcet_Design
{
    /// <summary>
    /// Holds the target Graphics, pens, fonts and fixed layout lengths in pixels. It also holds the
    /// grafcet, whose step_input_point and step_output_point map step numbers to the top centre and
    /// bottom centre of each placed step box.
    /// </summary>
    public class GrafcetGraphics
    {
        /* Resource: GDI+ / GDI+ Class / Graphics Class / Graphics Methods / 
         * DrawLine Method(Graphics, Pen, Point, Point)
         * https://msdn.microsoft.com/en-us/library/ms535696(v=vs.100).aspx
         */
        public Graphics graphics;

        /* DrawString Method(String, Font, Brush, PointF, StringFormat) 
         * (System.Drawing)
         * https://msdn.microsoft.com/en-us/library/b19k04tk(v=vs.110).aspx
         * Defines a Microsoft Windows GDI+ free-floating rectangle.
         * https://msdn.microsoft.com/zh-tw/library/windows/desktop/ms536426(v=vs.85).aspx
         */
        public Pen black_pen;
        public Pen red_pen;
        public Font step_font;
        public Font action_font;
        public Font condition_font;
        public Bitmap frame;
        /// <summary>
        /// Centred on both axes in the constructor, so DrawString calls that pass it centre the
        /// text on the given point; condition labels are drawn without it and start at their point.
        /// </summary>
        public StringFormat stringFormat;
        /// <summary>
        /// Shared layout state: the Draw and Compute methods read and write its point dictionaries
        /// and step_finish_check, and look steps up in step_list at index step_number % 10, so step
        /// 23 resolves to step_list[3].
        /// </summary>
        public Grafcet grafcet;

        /* * Memo
         * 預設圖元元素(step/action/condition)尺寸
         */
        public Size step_rect_size;
        /// <summary>
        /// Base action box is 200 by 50; DrawNormal and DrawSubGrafcet widen it for actions of 20
        /// or more characters.
        /// </summary>
        public Size action_rect_size;

        /* * Memo
         * 顯示Focus Step的紅色框線
         */
        public int focus_number;
        /// <summary>
        /// Step whose action box and inner bars DrawSubGrafcet paints red, separately from
        /// focus_number, which reddens only the step box; the constructors' -1 matches no step
        /// unless one carries that number.
        /// </summary>
        public int focus_sub_grafcet;

        /* * Memo
         * 繪圖參數
         */
        private int graphics_width;
        private int graphics_height;
        /// <summary>
        /// DrawInteract compares a link's start X with this half-width to route the return path
        /// around the right or left side of the chart.
        /// </summary>
        private int graphics_middle;
        /// <summary>
        /// The edge fields track the extent of placed input points, which EdgeUpdate only widens,
        /// plus the room each routed link adds, so successive routed links land further out instead
        /// of on top of each other.
        /// </summary>
        private int edge_right;
        private int edge_left;
        private int edge_bottom;
        /// <summary>
        /// Arrowhead size: each filled triangle has its apex on the target point and a 14-pixel
        /// base 7 pixels behind it.
        /// </summary>
        private int triangle_length;
        private int step_action_connect_length;
        private int initial_step_space;
        /// <summary>
        /// A left route runs 70 pixels left of edge_left and a right route 260 right of edge_right;
        /// 260 clears the 250 pixels an unwidened action box reaches to the right of a step centre.
        /// </summary>
        private int Interact_initial_left_offset;
        private int Interact_initial_right_offset;
        /// <summary>
        /// Routed links drop 180 below edge_bottom before turning, so the horizontal run passes
        /// under the lowest placed step box.
        /// </summary>
        private int Interact_initial_bottom_offset;
        private int Interact_bottom_offset;
        /// <summary>
        /// After each routed link, edge_right grows by 30 or edge_left shrinks by 30, and
        /// edge_bottom grows by 40, so the next route nests outside and below the last.
        /// </summary>
        private int side_edge_gain;
        private int bottom_edge_gain;
        private int Interact_initial_top_length;
        /// <summary>
        /// A return into a normal step ends 10 above its input point with a sideways arrow; a
        /// return into the initial step stops 15 above and drops vertically into the box.
        /// </summary>
        private int Interact_top_length;
        /// <summary>
        /// A track is a 50-pixel line with a 20-pixel transition tick across its midpoint.
        /// </summary>
        private int track_v_length;
        private int track_h_length;
        private int divergence_and_bottom_v_length;
        /// <summary>
        /// Parallel split: 50 down to the double bar, whose legs end 30 below the bar's top line,
        /// 80 below the output point.
        /// </summary>
        private int divergence_and_top_v_length;
        /// <summary>
        /// Bars span 115 pixels (half of 230) either side of centre per branch, and the outer legs
        /// sit 30 pixels in from each bar end.
        /// </summary>
        private int divergence_base_length;
        private int convergence_base_length;
        private int convergence_and_bottom_v_length;
        /// <summary>
        /// Parallel join: 25-pixel legs down to a double bar 5 apart, then a 50-pixel common line,
        /// so the next step lands 80 below the lowest branch end.
        /// </summary>
        private int convergence_and_top_v_length;
        /// <summary>
        /// Alternative split: 50 down to a single bar, then 70-pixel legs that each carry their own
        /// tick.
        /// </summary>
        private int divergence_or_bottom_v_length;
        private int divergence_or_top_v_length;
        /// <summary>
        /// Alternative join: 25-pixel ticked legs, the bar, then 50 down, so the next step lands 75
        /// below the lowest branch end.
        /// </summary>
        private int convergence_or_bottom_v_length;
        private int convergence_or_top_v_length;

        /* 初始化繪圖輔助類別 */
        public GrafcetGraphics(int width, int height, Graphics g)
        {
            // basic attribute
            this.focus_number = -1;
            this.focus_sub_grafcet = -1;
            this.graphics = g;
            this.graphics_width = width;
            this.graphics_height = height;
            this.graphics_middle = width / 2;

            // draw parameter
            this.triangle_length = 7;
            this.step_action_connect_length = 25;
            this.initial_step_space = 5;
            this.Interact_initial_left_offset = 70;
            this.Interact_initial_right_offset = 260;
            this.Interact_initial_bottom_offset = 180;
            this.side_edge_gain = 30;
            this.bottom_edge_gain = 40;
            this.Interact_initial_top_length = 15;
            this.Interact_top_length = 10;
            this.Interact_bottom_offset = 180;
            this.track_v_length = 50;
            this.track_h_length = 20;
            this.divergence_and_top_v_length = 50;
            this.divergence_and_bottom_v_length = 30;
            this.divergence_base_length = 230;
            this.convergence_base_length = 230;
            this.convergence_and_top_v_length = 25;
            this.convergence_and_bottom_v_length = 50;
            this.divergence_or_top_v_length = 50;
            this.divergence_or_bottom_v_length = 70;
            this.convergence_or_bottom_v_length = 50;
            this.convergence_or_top_v_length = 25;
            
            // Fonts are in points; step numbers use the largest and conditions the smallest.
            this.step_font = new Font("Arial", 18, FontStyle.Regular, GraphicsUnit.Point);
            this.condition_font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Point);
            this.action_font = new Font("Arial", 15, FontStyle.Regular, GraphicsUnit.Point);
            this.stringFormat = new StringFormat();
            // Steps are 50 by 50, and every link places a step's output point 50 below its input
            // point to match this height.
            this.step_rect_size = new Size(50, 50);
            this.action_rect_size = new Size(200, 50);

            // The red pen is twice as thick as the black one so the focus step stands out.
            this.black_pen = new Pen(Color.Black, 1.5f);
            this.red_pen = new Pen(Color.Red, 3f);
            this.stringFormat.Alignment = StringAlignment.Center;
            this.stringFormat.LineAlignment = StringAlignment.Center;

            // Edges start collapsed onto the centre line and the top; EdgeInitial restores these
            // same values before each redraw.
            this.edge_left = graphics_middle;
            this.edge_right = graphics_middle;
            this.edge_bottom = 0;
            
            /* * Memo
             * grafcet:存放Grafcet狀態
             * 後續所有Step的訊息都可以在grafcet中查看
             */
            this.grafcet = new Grafcet();
        }

        /* 初始化繪圖輔助類別 */
        public GrafcetGraphics(int width, int height, Graphics g, string json)
        {
            // basic attribute
            this.focus_number = -1;
            // Same setup as the first constructor, except that the grafcet is built from the json
            // string.
            this.focus_sub_grafcet = -1;
            this.graphics = g;
            this.graphics_width = width;
            this.graphics_height = height;
            this.graphics_middle = width / 2;

            // draw parameter
            this.triangle_length = 7;
            this.step_action_connect_length = 25;
            this.initial_step_space = 5;
            this.Interact_initial_left_offset = 70;
            this.Interact_initial_right_offset = 260;
            this.Interact_initial_bottom_offset = 180;
            this.side_edge_gain = 30;
            this.bottom_edge_gain = 40;
            this.Interact_initial_top_length = 15;
            this.Interact_top_length = 10;
            this.Interact_bottom_offset = 180;
            this.track_v_length = 50;
            this.track_h_length = 20;
            this.divergence_and_top_v_length = 50;
            this.divergence_and_bottom_v_length = 30;
            this.divergence_base_length = 230;
            this.convergence_base_length = 230;
            this.convergence_and_top_v_length = 25;
            this.convergence_and_bottom_v_length = 50;
            this.divergence_or_top_v_length = 50;
            this.divergence_or_bottom_v_length = 70;
            this.convergence_or_bottom_v_length = 50;
            this.convergence_or_top_v_length = 25;

            this.step_font = new Font("Arial", 18, FontStyle.Regular, GraphicsUnit.Point);
            this.condition_font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Point);
            this.action_font = new Font("Arial", 15, FontStyle.Regular, GraphicsUnit.Point);
            this.stringFormat = new StringFormat();
            this.step_rect_size = new Size(50, 50);
            this.action_rect_size = new Size(200, 50);

            this.black_pen = new Pen(Color.Black, 1.5f);
            this.red_pen = new Pen(Color.Red, 3f);
            this.stringFormat.Alignment = StringAlignment.Center;
            this.stringFormat.LineAlignment = StringAlignment.Center;

            this.edge_left = graphics_middle;
            this.edge_right = graphics_middle;
            this.edge_bottom = 0;

            /* * Memo
             * grafcet:存放Grafcet狀態
             * 後續所有Step的訊息都可以在grafcet中查看
             */
            this.grafcet = new Grafcet(json);
        }

        /// <summary>
        /// Same setup as the other constructors, except that the grafcet is built from a ready list
        /// of steps.
        /// </summary>
        public GrafcetGraphics(int width, int height, Graphics g, List<Step> step_list)
        {
            // basic attribute
            this.focus_number = -1;
            this.focus_sub_grafcet = -1;
            this.graphics = g;
            this.graphics_width = width;
            this.graphics_height = height;
            this.graphics_middle = width / 2;

            // draw parameter
            this.triangle_length = 7;
            this.step_action_connect_length = 25;
            this.initial_step_space = 5;
            this.Interact_initial_left_offset = 70;
            this.Interact_initial_right_offset = 260;
            this.Interact_initial_bottom_offset = 180;
            this.side_edge_gain = 30;
            this.bottom_edge_gain = 40;
            this.Interact_initial_top_length = 15;
            this.Interact_top_length = 10;
            this.Interact_bottom_offset = 180;
            this.track_v_length = 50;
            this.track_h_length = 20;
            this.divergence_and_top_v_length = 50;
            this.divergence_and_bottom_v_length = 30;
            this.divergence_base_length = 230;
            this.convergence_base_length = 230;
            this.convergence_and_top_v_length = 25;
            this.convergence_and_bottom_v_length = 50;
            this.divergence_or_top_v_length = 50;
            this.divergence_or_bottom_v_length = 70;
            this.convergence_or_bottom_v_length = 50;
            this.convergence_or_top_v_length = 25;

            this.step_font = new Font("Arial", 18, FontStyle.Regular, GraphicsUnit.Point);
            this.condition_font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Point);
            this.action_font = new Font("Arial", 15, FontStyle.Regular, GraphicsUnit.Point);
            this.stringFormat = new StringFormat();
            this.step_rect_size = new Size(50, 50);
            this.action_rect_size = new Size(200, 50);

            this.black_pen = new Pen(Color.Black, 1.5f);
            this.red_pen = new Pen(Color.Red, 3f);
            this.stringFormat.Alignment = StringAlignment.Center;
            this.stringFormat.LineAlignment = StringAlignment.Center;

            this.edge_left = graphics_middle;
            this.edge_right = graphics_middle;
            this.edge_bottom = 0;

            /* * Memo
             * grafcet:存放Grafcet狀態
             * 後續所有Step的訊息都可以在grafcet中查看
             */
            this.grafcet = new Grafcet(step_list);
        }

        /// <summary>
        /// Returns true when every input step of a convergence target already has an output point,
        /// meaning every incoming branch has reached its end. Until then the convergence is
        /// skipped, so the last branch to arrive draws it. An empty link_input_number gives true.
        /// </summary>
        private bool ConvergenceRequireCheck(Step step)
        {
            bool flag = true;
            foreach (int num in step.link_input_number)
                if (!grafcet.step_output_point.ContainsKey(num))
                    flag = false;
            return flag;
        }

        /// <summary>
        /// Returns the largest X among the input steps' output points, and ties keep the first.
        /// With no inputs, left stays -1 and the final lookup uses key -1.
        /// </summary>
        private int MaxStepOutputPoint(Step step)
        {
            int left = -1;
            int max_x = -1;
            foreach (int num in step.link_input_number)
            {
                Point p = grafcet.step_output_point[num];
                if (max_x < p.X)
                {
                    max_x = p.X;
                    left = num;
                }
            }
            return grafcet.step_output_point[left].X;
        }

        /// <summary>
        /// Returns the greatest Y, which is lowest on screen, among the input steps' output points.
        /// The search starts from 0, so all-negative Y values give 0. It also draws a line from
        /// each shorter branch down to that Y, so every leg of the join starts level; this happens
        /// on every call, including calls from StepToLink.
        /// </summary>
        private int LowestStepOutputPoint(Step step)
        {
            int max_y = 0;
            foreach (int num in step.link_input_number)
            {
                if (grafcet.step_output_point[num].Y > max_y)
                    max_y = grafcet.step_output_point[num].Y;
            }
            foreach (int num in step.link_input_number)
            {
                Point p = grafcet.step_output_point[num];
                if (p.Y != max_y)
                {
                    // Example: output points at Y 230 and 310 give max_y 310, and a line is drawn
                    // from 230 to 310 under the first branch.
                    graphics.DrawLine(black_pen, p, new Point(p.X, max_y));
                }
            }
            return max_y;
        }

        /// <summary>
        /// Returns the smallest X among the input steps' output points, and ties keep the first.
        /// The search starts from 65535, and with no inputs the final lookup uses key 100.
        /// </summary>
        private int MinStepOutputPoint(Step step)
        {
            int right = 100;
            int min_x = 65535;
            foreach (int num in step.link_input_number)
            {
                Point p = grafcet.step_output_point[num];
                if (min_x > p.X)
                {
                    min_x = p.X;
                    right = num;
                }
            }
            return grafcet.step_output_point[right].X;
        }

        /// <summary>
        /// Widens the three edges to cover every input point placed so far and never narrows them,
        /// so gains added by DrawInteract survive. Example: edges 400/400/0 and points (340,50) and
        /// (570,180) give left 340, right 570 and bottom 180.
        /// </summary>
        public void EdgeUpdate()
        {
            foreach (KeyValuePair<int, Point> entry in grafcet.step_input_point)
            {
                if (entry.Value.X < edge_left)
                    edge_left = entry.Value.X;
                if (entry.Value.X > edge_right)
                    edge_right = entry.Value.X;
                if (entry.Value.Y > edge_bottom)
                    edge_bottom = entry.Value.Y;
            }
        }

        /// <summary>
        /// Marks a just-drawn step finished, so LinkTransfer will not draw it again, and then draws
        /// its outgoing link from its output point. The edges are refreshed first so any routed
        /// link drawn during this link sees every step placed so far.
        /// </summary>
        public void StepTransfer(Step step)
        {
            // 更新繪圖邊界
            EdgeUpdate();

            // 設定Step完成狀態
            grafcet.step_finish_check[step.step_number] = true;

            /* * Memo
             * 根據LinkType繪製對應的圖元
             */
            Point p = grafcet.step_output_point[step.step_number];
            switch (step.link_output_type)
            {
                case LinkType.track:
                    DrawTrack(p, step);
                    break;
                case LinkType.divergence_and:
                    DrawDivergenceAnd(p, step);
                    break;
                case LinkType.divergence_or:
                    DrawDivergenceOr(p, step);
                    break;
                case LinkType.convergence_and:
                    // For a join, the local step becomes the target, found from the first output
                    // number at index % 10. The bar is centred between the leftmost and rightmost
                    // input branches and hangs from the lowest one. Example: outputs at (100,300)
                    // and (330,380) give middle_x 215 and down_y 380.
                    step = this.grafcet.step_list[step.link_output_number[0] % 10];
                    if(ConvergenceRequireCheck(step))
                    {
                        int min_x = MinStepOutputPoint(step);
                        int max_x = MaxStepOutputPoint(step);
                        int down_y = LowestStepOutputPoint(step);
                        int middle_x = min_x + (max_x - min_x) / 2;
                        DrawConvergenceAnd(new Point(middle_x, down_y), step);
                    }
                    break;
                case LinkType.convergence_or:
                    // Same as the parallel join, except that the bar is single and each leg
                    // carries its own input step's condition.
                    step = this.grafcet.step_list[step.link_output_number[0] % 10];
                    if (ConvergenceRequireCheck(step))
                    {
                        int min_x = MinStepOutputPoint(step);
                        int max_x = MaxStepOutputPoint(step);
                        int down_y = LowestStepOutputPoint(step);
                        int middle_x = min_x + (max_x - min_x) / 2;
                        DrawConvergenceOr(new Point(middle_x, down_y), step);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws one step box and, through StepTransfer, continues down its outgoing link. Finished
        /// steps are skipped, which ends the recursion on loops. Steps without an input point are
        /// skipped because they have no position to draw at.
        /// </summary>
        public void LinkTransfer(Step step)
        {
            // 防止exception，若step已完成
            if (grafcet.step_finish_check[step.step_number])
                return;
            if (!grafcet.step_input_point.ContainsKey(step.step_number))
                return;

            // 從step_input_point取出step的輸入點位置
            Point p = grafcet.step_input_point[step.step_number];
            // Step types other than initial, normal and sub_grafcet draw nothing and do not
            // continue the walk.
            switch (step.step_type)
            {
                case StepType.initial:
                    DrawInitial(p, step); // 繪製本體
                    break;
                case StepType.normal:
                    DrawNormal(p, step); // 繪製本體
                    break;
                case StepType.sub_grafcet:
                    DrawSubGrafcet(p, step);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills a downward arrowhead with its apex at p, shifted 1 pixel left, and its 14-pixel
        /// base 7 pixels above; this marks where a return link enters the initial step from above.
        /// </summary>
        private void DrawFillTriangleInitial(Point p)
        {
            Brush brush = null;
            // initial edge offset
            p.X -= 1;

            /* Brush Class (System.Drawing)
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.brush(v=vs.110).aspx
             */

            /* SolidBrush Class
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.solidbrush(v=vs.110).aspx
             * 建立實心筆刷，將物件填滿
             */
            brush = new SolidBrush(Color.Black);

            /* Graphics.FillPolygon(Brush, Point[]) 
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.graphics.fillpolygon(v=vs.110).aspx
             * 填充一個封閉的多邊形
             */
            Point[] pointArray = new Point[3];
            pointArray[0] = p;
            pointArray[1].X = p.X - this.triangle_length;
            pointArray[1].Y = p.Y - this.triangle_length;
            pointArray[2].X = p.X + this.triangle_length;
            pointArray[2].Y = p.Y - this.triangle_length;
            graphics.FillPolygon(brush, pointArray);
            brush.Dispose();
        }

        /// <summary>
        /// Fills a right-pointing arrowhead with its apex at p, shifted 1 pixel left, and its base
        /// 7 pixels to the left; it is used for return links that come in from the left side.
        /// </summary>
        private void DrawFillTriangleLeft(Point p)
        {
            Brush brush = null;
            // initial edge offset
            p.X -= 1;

            /* Brush Class (System.Drawing)
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.brush(v=vs.110).aspx
             */

            /* SolidBrush Class
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.solidbrush(v=vs.110).aspx
             * 建立實心筆刷，將物件填滿
             */
            brush = new SolidBrush(Color.Black);

            /* Graphics.FillPolygon(Brush, Point[]) 
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.graphics.fillpolygon(v=vs.110).aspx
             * 填充一個封閉的多邊形
             */
            Point[] pointArray = new Point[3];
            pointArray[0] = p;
            pointArray[1].X = p.X - this.triangle_length;
            pointArray[1].Y = p.Y - this.triangle_length;
            pointArray[2].X = p.X - this.triangle_length;
            pointArray[2].Y = p.Y + this.triangle_length;
            graphics.FillPolygon(brush, pointArray);
            brush.Dispose();
        }

        /// <summary>
        /// Fills a left-pointing arrowhead with its apex at p, shifted 1 pixel right, and its base
        /// 7 pixels to the right; it is used for return links that come in from the right side.
        /// </summary>
        private void DrawFillTriangleRight(Point p)
        {

            Brush brush = null;
            // initial edge offset
            p.X += 1;

            /* Brush Class (System.Drawing)
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.brush(v=vs.110).aspx
             */

            /* SolidBrush Class
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.solidbrush(v=vs.110).aspx
             * 建立實心筆刷，將物件填滿
             */
            brush = new SolidBrush(Color.Black);

            /* Graphics.FillPolygon(Brush, Point[]) 
             * https://msdn.microsoft.com/zh-tw/library/system.drawing.graphics.fillpolygon(v=vs.110).aspx
             * 填充一個封閉的多邊形
             */
            Point[] pointArray = new Point[3];
            pointArray[0] = p;
            pointArray[1].X = p.X + this.triangle_length;
            pointArray[1].Y = p.Y - this.triangle_length;
            pointArray[2].X = p.X + this.triangle_length;
            pointArray[2].Y = p.Y + this.triangle_length;
            graphics.FillPolygon(brush, pointArray);
            brush.Dispose();
        }

        /// <summary>
        /// Draws the initial step as two nested squares: the outer 50 by 50 box with its top centre
        /// at p, and a 40 by 40 box inset 5 pixels on every side. Both squares use the red pen when
        /// this is the focus step. The number is centred in the box, and StepTransfer then draws
        /// the outgoing link.
        /// </summary>
        private void DrawInitial(Point p, Step step)
        {
            /* * Memo
             * 畫Focus步驟時，外框線為紅色，其餘則為黑線
             * Graphics.DrawRectangle Method(Pen, Rectangle)
             * https://msdn.microsoft.com/zh-tw/library/hdfz83xd(v=vs.110).aspx
             */
            if (this.focus_number == step.step_number)
            {
                Rectangle rect = new Rectangle(new Point(p.X - step_rect_size.Width / 2, p.Y), step_rect_size);
                graphics.DrawRectangle(red_pen, rect);
                // The inner square's left edge is at p.X - 20, its top at p.Y + 5.
                rect = new Rectangle(new Point(p.X - (step_rect_size.Width - initial_step_space * 2) / 2,
                                                                    p.Y + initial_step_space),
                                                                    new Size(step_rect_size.Width - (initial_step_space * 2),
                                                                                step_rect_size.Height - (initial_step_space * 2)));
                graphics.DrawRectangle(red_pen, rect);
            }
            else
            {
                Rectangle rect = new Rectangle(new Point(p.X - step_rect_size.Width / 2, p.Y), step_rect_size);
                graphics.DrawRectangle(black_pen, rect);
                rect = new Rectangle(new Point(p.X - (step_rect_size.Width - initial_step_space * 2) / 2,
                                                                    p.Y + initial_step_space),
                                                                    new Size(step_rect_size.Width - (initial_step_space * 2),
                                                                                step_rect_size.Height - (initial_step_space * 2)));
                graphics.DrawRectangle(black_pen, rect);
            }

            graphics.DrawString(step.step_number.ToString(), step_font, Brushes.Black, new Point(p.X, p.Y + step_rect_size.Height / 2), stringFormat);
            StepTransfer(step); // input --> output
        }
       
        /// <summary>
        /// Draws the 50 by 50 step box, a 25-pixel connector from its right side and the action box
        /// beside it, then continues with StepTransfer. Only the step box turns red for
        /// focus_number.
        /// </summary>
        private void DrawNormal(Point p, Step step)
        {
            Rectangle rect = new Rectangle(new Point(p.X - step_rect_size.Width / 2, p.Y), step_rect_size);
            if (this.focus_number == step.step_number)
            {
                graphics.DrawRectangle(red_pen, rect);
            }
            else
            {
                graphics.DrawRectangle(black_pen, rect);
            }

            graphics.DrawString(step.step_number.ToString(), step_font, Brushes.Black, new Point(p.X, p.Y + step_rect_size.Height / 2), stringFormat);

            /* * Memo
             * 繪製水平功能區的框線
             */
            graphics.DrawLine(black_pen, new Point(p.X + step_rect_size.Width / 2, p.Y + step_rect_size.Height / 2),
                                                            new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length,
                                                                        p.Y + step_rect_size.Height / 2));

            /* * Memo
             * len代表action字串超出的長度
             * 藉由修改Rectangular的長度，來將Action字串寫進
             */
            int len = 0;
            // Actions of 20 characters or more widen the box by 15 pixels per character over 20; a
            // 30-character action gives len 150 and a 350-pixel box.
            if (step.step_action.Length >= 20)
                len = 15 * ((step.step_action.Length) - 20);
            Size action_rect_size_tmp = new Size(action_rect_size.Width + len, action_rect_size.Height);
            // The box runs from p.X + 50 (step half-width plus connector) to p.X + 250 + len. The
            // text point p.X + 150 + len / 2 is therefore its horizontal centre, and p.Y + 28 sits
            // 3 pixels below its vertical centre.
            rect = new Rectangle(new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length, p.Y),
                                                                action_rect_size_tmp);
            graphics.DrawRectangle(black_pen, rect);
            graphics.DrawString(step.step_action, action_font, Brushes.Black,
                                    new Point(p.X + 150 + len / 2, p.Y + 28), stringFormat);
       
            
            StepTransfer(step); // input --> output
        }

        /// <summary>
        /// Draws like DrawNormal, but marks the action box as a sub-grafcet with two vertical bars
        /// 10 pixels inside its ends. focus_number reddens the step box and focus_sub_grafcet
        /// reddens the action box and its bars, so either can be highlighted alone.
        /// </summary>
        private void DrawSubGrafcet(Point p, Step step)
        {
            Rectangle rect = new Rectangle(new Point(p.X - step_rect_size.Width / 2, p.Y), step_rect_size);
            if (this.focus_number == step.step_number)
            {
                graphics.DrawRectangle(red_pen, rect);
            }
            else
            {
                graphics.DrawRectangle(black_pen, rect);
            }
            graphics.DrawString(step.step_number.ToString(), step_font, Brushes.Black, new Point(p.X, p.Y + step_rect_size.Height / 2), stringFormat);
            graphics.DrawLine(black_pen, new Point(p.X + step_rect_size.Width / 2, p.Y + step_rect_size.Height / 2),
                                                        new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length,
                                                                    p.Y + step_rect_size.Height / 2));
            // Same widening rule as DrawNormal; the inner bars use the widened width, so they stay
            // 10 pixels from each end.
            int len = 0;
            if (step.step_action.Length >= 20)
                len = 15 * ((step.step_action.Length) - 20);
            Size action_rect_size_tmp = new Size(action_rect_size.Width + len, action_rect_size.Height);

            if(this.focus_sub_grafcet == step.step_number)
            {
                rect = new Rectangle(new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length, p.Y),
                                                            action_rect_size_tmp);
                graphics.DrawRectangle(red_pen, rect);
                graphics.DrawLine(red_pen, new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length + 10, p.Y),
                    new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length + 10, p.Y + action_rect_size_tmp.Height));
                graphics.DrawLine(red_pen, new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length + action_rect_size_tmp.Width - 10, p.Y),
                    new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length + action_rect_size_tmp.Width - 10, p.Y + action_rect_size_tmp.Height));
            }
            else
            {
                rect = new Rectangle(new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length, p.Y),
                                                            action_rect_size_tmp);
                graphics.DrawRectangle(black_pen, rect);
                graphics.DrawLine(black_pen, new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length + 10, p.Y),
                    new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length + 10, p.Y + action_rect_size_tmp.Height));
                graphics.DrawLine(black_pen, new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length + action_rect_size_tmp.Width - 10, p.Y),
                    new Point(p.X + step_rect_size.Width / 2 + step_action_connect_length + action_rect_size_tmp.Width - 10, p.Y + action_rect_size_tmp.Height));
            }

            graphics.DrawString(step.step_action, action_font, Brushes.Black,
                                    new Point(p.X + 150 + len / 2, p.Y + 28), stringFormat);


            StepTransfer(step); // input --> output
        }

        /// <summary>
        /// Routes a link from connect_point back to the initial step, step_list[0]. The path goes
        /// down to 180 below edge_bottom, across to a column beside the chart, and up to 15 above
        /// the step's input. It then goes across to the step's centre line and down 15 onto a
        /// downward arrow. Each call pushes one side edge and the bottom edge outward so later
        /// routes pass outside this one.
        /// </summary>
        private void DrawInteractInitial(Point connect_point)
        {
            Point initial_input = grafcet.step_input_point[grafcet.step_list[0].step_number];
            initial_input.Y -= Interact_initial_top_length;
            // Writes the target X to the console and has no effect on the drawing.
            Console.WriteLine(initial_input.X.ToString());
            int horizontal_location;
            // The route follows the side of the canvas where the link starts. Example: width 800
            // and connect_point.X 420 is greater than 400, so the column is edge_right + 260 and
            // edge_right grows by 30.
            if (connect_point.X > graphics_middle)
            {
                horizontal_location = edge_right + Interact_initial_right_offset;
                edge_right += side_edge_gain;
            }
            else
            {
                horizontal_location = edge_left - Interact_initial_left_offset;
                edge_left -= side_edge_gain;
            }
            int vertical_location = edge_bottom + Interact_initial_bottom_offset;
            edge_bottom += bottom_edge_gain;
            graphics.DrawLine(black_pen, connect_point, new Point(connect_point.X, vertical_location));
            graphics.DrawLine(black_pen, new Point(connect_point.X, vertical_location), new Point(horizontal_location, vertical_location));
            graphics.DrawLine(black_pen, new Point(horizontal_location, vertical_location), new Point(horizontal_location, initial_input.Y));
            graphics.DrawLine(black_pen, new Point(horizontal_location, initial_input.Y), initial_input);
            graphics.DrawLine(black_pen, initial_input, new Point(initial_input.X, initial_input.Y + Interact_initial_top_length));
            // The arrow apex sits 1 pixel above the initial step's box top.
            DrawFillTriangleInitial(new Point(initial_input.X, initial_input.Y + Interact_initial_top_length - 1));
        }
        
        /* * Memo: Connect.cs
         * 函式用來連接兩個step  
         * 注意: 參數step的output link和input not same
         */
        private void DrawInteract(Step step, Point connect_point)
        {
            Point input;
            // Draws a link to a step that already has a position. A number with step_number % 10
            // == 0 is always routed to step_list[0] through DrawInteractInitial. Any other is
            // routed the same way but ends 10 pixels above the target's input point with a
            // sideways arrow. Each call moves edge_bottom and one side edge outward.
            if (step.step_number % 10 == 0)
            {
                DrawInteractInitial(connect_point);
            }
            else
            {
                input = grafcet.step_input_point[step.step_number];
                input.Y -= Interact_top_length;

                Console.WriteLine(input.X.ToString());
                int horizontal_location;
                if (connect_point.X > graphics_middle)
                {
                    horizontal_location = edge_right + Interact_initial_right_offset;
                    edge_right += side_edge_gain;
                }
                else
                {
                    horizontal_location = edge_left - Interact_initial_left_offset;
                    edge_left -= side_edge_gain;
                }
                int vertical_location = edge_bottom + Interact_bottom_offset;
                edge_bottom += bottom_edge_gain;
                graphics.DrawLine(black_pen, connect_point, new Point(connect_point.X, vertical_location));
                graphics.DrawLine(black_pen, new Point(connect_point.X, vertical_location), new Point(horizontal_location, vertical_location));
                graphics.DrawLine(black_pen, new Point(horizontal_location, vertical_location), new Point(horizontal_location, input.Y));
                graphics.DrawLine(black_pen, new Point(horizontal_location, input.Y), input);
                // The arrow points away from the side the route came from: a right-side route ends
                // in a left-pointing arrow, a left-side route in a right-pointing one.
                if (connect_point.X > graphics_middle)
                {
                    DrawFillTriangleRight(input);
                }
                else
                {
                    DrawFillTriangleLeft(input);
                }
            }
        }
        /* * Memo: 各種link-exit連接狀態繪製 
         * 1. Track
         * 2. Divergence_and
         * 3. Divergence_or
         */
        private void DrawTrack(Point p, Step step)
        {
            // Draws a 50-pixel line down from the output point with a 20-pixel tick at its middle.
            // condition_list[0] is written starting 20 right of the line and 10 above the tick.
            graphics.DrawLine(black_pen, new Point(p.X, p.Y), new Point(p.X, p.Y + track_v_length));
            graphics.DrawLine(black_pen, new Point(p.X - track_h_length / 2, p.Y + track_v_length / 2),
                                            new Point(p.X + track_h_length / 2, p.Y + track_v_length / 2));
            string c = step.condition_list[0];
            graphics.DrawString(c, condition_font, Brushes.Black, new Point(p.X + track_h_length, p.Y + (track_v_length / 2) - 10));

            // The next step's input point is the end of the link. If the target already has one,
            // it was placed earlier, so a routed link to it is drawn instead. Its output point is
            // added only when missing, and LinkTransfer then draws it or returns at once if it is
            // finished.
            Point p2 = new Point(p.X, p.Y + track_v_length);
            int num = step.link_output_number[0];
            if (!grafcet.step_input_point.ContainsKey(num))
                grafcet.step_input_point.Add(num, p2);
            else
                DrawInteract(grafcet.step_list[num % 10], p2);
            if (!grafcet.step_output_point.ContainsKey(num))
                grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
            LinkTransfer(grafcet.step_list[num % 10]);
        }

        /// <summary>
        /// Draws a parallel split: a 50-pixel line with one tick and condition_list[0], a double
        /// bar 5 pixels thick, and one leg per output step ending 80 below p. Each output step is
        /// placed and walked to completion in list order before the next one gets a position.
        /// </summary>
        private void DrawDivergenceAnd(Point p, Step step)
        {
            int step_number = step.link_output_number.Count;
            // Example: p.X is 400 with two outputs, so base_left = 400 - 230 + 30 = 200 and
            // base_interval = (460 - 60) / 1 = 400; legs sit at 200 and 600 under a bar from 170
            // to 630. Three outputs give legs at 85, 400 and 715. With one output, step_number - 1
            // is zero and the integer division throws.
            int base_left = p.X - (divergence_base_length / 2) * step_number + 30;
            int base_interval = ((divergence_base_length * step_number) - 60) / (step_number - 1);

            // 垂直線
            graphics.DrawLine(black_pen, new Point(p.X, p.Y), new Point(p.X, p.Y + divergence_and_top_v_length));

            // condition描述
            graphics.DrawLine(black_pen, new Point(p.X - 10, p.Y + divergence_and_top_v_length / 2),
                                            new Point(p.X + 10, p.Y + divergence_and_top_v_length / 2));
            string c = step.condition_list[0];
            graphics.DrawString(c, condition_font, Brushes.Black,
                                    new Point(p.X + 10, p.Y + (divergence_and_top_v_length / 2) - 10));

            // 水平線 --> 橫長會隨著link_output_number個數變化
            graphics.DrawLine(black_pen, new Point(p.X - (divergence_base_length / 2) * step_number, p.Y + divergence_and_top_v_length),
                                            new Point(p.X + (divergence_base_length / 2) * step_number, p.Y + divergence_and_top_v_length));
            graphics.DrawLine(black_pen, new Point(p.X - (divergence_base_length / 2) * step_number, p.Y + divergence_and_top_v_length + 5),
                                            new Point(p.X + (divergence_base_length / 2) * step_number, p.Y + divergence_and_top_v_length + 5));

            // 從和線段垂線 --> 垂線間距隨著step_number(link_output_number中的數量)變化
            for (int i = 0; i < step_number; i++)
            {
                graphics.DrawLine(black_pen, new Point(base_left + base_interval * i, p.Y + divergence_and_top_v_length + 5),
                                                new Point(base_left + base_interval * i, p.Y + divergence_and_top_v_length + divergence_and_bottom_v_length));
            }

            int count = 0;
            foreach (int num in step.link_output_number)
            {
                // Branch count sets the leg position, matching the vertical legs drawn above, so
                // the first output number takes the leftmost leg.
                Point p2 = new Point(base_left + base_interval * count, p.Y + divergence_and_top_v_length + divergence_and_bottom_v_length);
                if (!grafcet.step_input_point.ContainsKey(num))
                    grafcet.step_input_point.Add(num, p2);
                else
                    DrawInteract(grafcet.step_list[num % 10], p2);
                if (!grafcet.step_output_point.ContainsKey(num))
                    grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
                LinkTransfer(grafcet.step_list[num % 10]);
                count += 1;
            }
        }

        /// <summary>
        /// Draws a parallel join under the target step: legs 25 down from p, a double bar, and a
        /// 50-pixel common line with one tick, with the target's input 80 below p. The condition
        /// shown is condition_list[0] of the first input step. Fewer than two inputs draw nothing
        /// and leave the target unplaced.
        /// </summary>
        private void DrawConvergenceAnd(Point p, Step step)
        {
            int step_number = step.link_input_number.Count;
            if (!(step_number > 1))
                return;
            // Legs use the same spacing rule as DrawDivergenceAnd, centred on p.X, the midpoint
            // between the input branches.
            int base_left = p.X - (convergence_base_length / 2) * step_number + 30;
            int base_interval = ((convergence_base_length * step_number) - 60) / (step_number - 1);

            // 垂線
            // 和線段垂線
            for (int i = 0; i < step_number; i++)
            {
                graphics.DrawLine(black_pen, new Point(base_left + base_interval * i, p.Y),
                                                new Point(base_left + base_interval * i, p.Y + convergence_and_top_v_length));
            }

            // 橫線 
            graphics.DrawLine(black_pen, new Point(p.X - (convergence_base_length / 2) * step_number, p.Y + convergence_and_top_v_length),
                                            new Point(p.X + (convergence_base_length / 2) * step_number, p.Y + convergence_and_top_v_length));
            graphics.DrawLine(black_pen, new Point(p.X - (convergence_base_length / 2) * step_number, p.Y + convergence_and_top_v_length + 5),
                                            new Point(p.X + (convergence_base_length / 2) * step_number, p.Y + convergence_and_top_v_length + 5));
            
            // 垂線-->此為主垂線
            graphics.DrawLine(black_pen, new Point(p.X, p.Y + convergence_and_top_v_length + 5),
                                            new Point(p.X, p.Y + convergence_and_top_v_length + 5 + convergence_and_bottom_v_length));

            // conditionc描繪
            graphics.DrawLine(black_pen, new Point(p.X - 10, p.Y + convergence_and_top_v_length + 5 + convergence_and_bottom_v_length / 2), 
                                            new Point(p.X + 10, p.Y + convergence_and_top_v_length + 5 + convergence_and_bottom_v_length / 2));
            string c = this.grafcet.step_list[step.link_input_number[0] % 10].condition_list[0];
            graphics.DrawString(c, condition_font, Brushes.Black, 
                                    new Point(p.X + 10, p.Y + (convergence_and_top_v_length + 5 + convergence_and_bottom_v_length / 2) - 10));

            // 到下個步驟
            Point p2 = new Point(p.X, p.Y + convergence_and_top_v_length + 5 + convergence_and_bottom_v_length);
            // As in DrawTrack, an already-placed target gets a routed link. Otherwise the target
            // is placed at the end of the common line and drawn through LinkTransfer.
            int num = step.step_number;
            if (!grafcet.step_input_point.ContainsKey(num))
                grafcet.step_input_point.Add(num, p2);
            else
                DrawInteract(grafcet.step_list[num % 10], p2);
            if (!grafcet.step_output_point.ContainsKey(num))
                grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
            LinkTransfer(step);
        }

        /// <summary>
        /// Draws an alternative split: a 50-pixel line to a single bar, then one 70-pixel leg per
        /// output, each with a tick at 35 and condition_list[i]. condition_list therefore needs one
        /// entry per output. Leg spacing, placement order and the one-output division by zero
        /// follow DrawDivergenceAnd.
        /// </summary>
        private void DrawDivergenceOr(Point p, Step step)
        {
            int step_number = step.link_output_number.Count;
            int base_left = p.X - (divergence_base_length / 2) * step_number + 30;
            int base_interval = ((divergence_base_length * step_number) - 60) / (step_number - 1);

            // 垂線
            graphics.DrawLine(black_pen, new Point(p.X, p.Y), new Point(p.X, p.Y + divergence_or_top_v_length));

            // 橫線
            graphics.DrawLine(black_pen, new Point(p.X - (divergence_base_length / 2) * step_number, p.Y + divergence_or_top_v_length),
                                            new Point(p.X + (divergence_base_length / 2) * step_number, p.Y + divergence_or_top_v_length));

            // conditionc描繪
            for (int i = 0; i < step_number; i++)
            {
                graphics.DrawLine(black_pen, new Point(base_left + base_interval * i, p.Y + divergence_or_top_v_length),
                                                new Point(base_left + base_interval * i, p.Y + divergence_or_top_v_length + divergence_or_bottom_v_length));
                graphics.DrawLine(black_pen, new Point(base_left + base_interval * i - 10, p.Y + divergence_or_top_v_length + divergence_or_bottom_v_length / 2),
                                                new Point(base_left + base_interval * i + 10, p.Y + divergence_or_top_v_length + divergence_or_bottom_v_length / 2));
                string c = step.condition_list[i];

                /* Draw string beside line by condition_list count */
                graphics.DrawString(c, condition_font, Brushes.Black,
                                        new Point(base_left + base_interval * i + 10, 
                                                (p.Y + divergence_or_top_v_length) + 36));
            }

            // 繪製下個步驟
            int count = 0;
            foreach (int num in step.link_output_number)
            {
                Point p2 = new Point(base_left + base_interval * count, p.Y + divergence_or_top_v_length + divergence_or_bottom_v_length);
                if (!grafcet.step_input_point.ContainsKey(num))
                    grafcet.step_input_point.Add(num, p2);
                else
                    DrawInteract(grafcet.step_list[num % 10], p2);
                if (!grafcet.step_output_point.ContainsKey(num))
                    grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
                LinkTransfer(grafcet.step_list[num % 10]);
                count += 1;
            }
        }

        /// <summary>
        /// Draws an alternative join: one 25-pixel leg per input, a single bar, and a 50-pixel line
        /// down to the target, whose input lands 75 below p. Each leg has its own tick labelled
        /// with its input step's condition_list[0]. With a single input, step_number - 1 is zero
        /// and the integer division throws.
        /// </summary>
        private void DrawConvergenceOr(Point p, Step step)
        {
            int step_number = step.link_input_number.Count;
            int base_left = p.X - (convergence_base_length / 2) * step_number + 30;
            int base_interval = ((convergence_base_length * step_number) - 60) / (step_number - 1);

            // 垂線
            for (int i = 0; i < step_number; i++)
            {
                // Link垂線
                graphics.DrawLine(black_pen, new Point(base_left + base_interval * i, p.Y),
                                                new Point(base_left + base_interval * i, p.Y + convergence_or_top_v_length));
                graphics.DrawLine(black_pen, new Point(base_left + base_interval * i - 10, p.Y + convergence_or_top_v_length / 2), 
                                                new Point(base_left + base_interval * i + 10, p.Y + convergence_or_top_v_length / 2));
                // Leg i shows the first condition of the step numbered link_input_number[i],
                // looked up at index % 10.
                string c = this.grafcet.step_list[step.link_input_number[i] % 10].condition_list[0];
                graphics.DrawString(c, condition_font, Brushes.Black,
                                        new Point(base_left + base_interval * i + 10, (p.Y + convergence_or_top_v_length / 2) - 8));
            }

            // 橫線
            graphics.DrawLine(black_pen, new Point(p.X - (convergence_base_length / 2) * step_number, p.Y + convergence_or_top_v_length),
                                            new Point(p.X + (convergence_base_length / 2) * step_number, p.Y + convergence_or_top_v_length));
            graphics.DrawLine(black_pen, new Point(p.X, p.Y + convergence_or_top_v_length),
                                             new Point(p.X, p.Y + convergence_or_top_v_length + convergence_or_bottom_v_length));

            // 到下個步驟
            Point p2 = new Point(p.X, p.Y + convergence_or_top_v_length + convergence_or_bottom_v_length);
            // Same placement rule as the other links: route to an existing target, otherwise place
            // it here, then continue through LinkTransfer.
            int num = step.step_number;
            if (!grafcet.step_input_point.ContainsKey(num))
                grafcet.step_input_point.Add(num, p2);
            else
                DrawInteract(grafcet.step_list[num % 10], p2);
            if (!grafcet.step_output_point.ContainsKey(num))
                grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
            LinkTransfer(step);
        }
        /// <summary>
        /// Restores the start values, so room taken by routed links in an earlier frame does not
        /// carry into the next one.
        /// </summary>
        public void EdgeInitial()
        {
            this.edge_left = graphics_middle;
            this.edge_right = graphics_middle;
            this.edge_bottom = 0;
        }
       
        /// <summary>
        /// Redraws the whole chart. It clears to white, calls grafcet.ParmInitial and EdgeInitial,
        /// seeds the first step at (width / 2 - 60, 50) with its output point 50 below, and starts
        /// the walk from that step. An empty step_list leaves a blank white frame. Example: width
        /// 800 puts the first step's top centre at (340, 50).
        /// </summary>
        public void RefreshFrame()
        {
            graphics.Clear(Color.White);
            grafcet.ParmInitial();
            EdgeInitial();
            if (grafcet.step_list.Count == 0)
                return;
            Point p = new Point(graphics_width / 2 - 60, 50);

            /* * Memo
             * step_input_point和step_output_point
             * step point一方面連接了step_input_point,另一方面也連接step_output_point
             * 其最終會出現在:
             *  => 1. DrawInit() -->後續全都用step_input_point
             *  => 2. step_input_point.Add()
             */
            if (!grafcet.step_input_point.ContainsKey(grafcet.step_list[0].step_number))
            {
                // Added only when absent, so a point already stored for the first step is kept.
                grafcet.step_input_point.Add(grafcet.step_list[0].step_number, p);
            }
            if (!grafcet.step_output_point.ContainsKey(grafcet.step_list[0].step_number))
            {
                grafcet.step_output_point.Add(grafcet.step_list[0].step_number, new Point(p.X, p.Y + step_rect_size.Height));
            }
            /* * Memo
             * 用來繪製step, step_output -->> step_input
             * 若initial step只有上下兩links則不需要，反應有multi-input
             */
            LinkTransfer(grafcet.step_list[0]);
            LinkTransfer(grafcet.step_list[0]);
        }

        /* * Memo: RuleView
         * just compute not drawing
         * start point: first point of grafcet
         */
        public void ComputeGrafcet()
        {
            // Places every reachable step without drawing boxes, bars or text, starting from the
            // same point as RefreshFrame. It neither clears the surface nor resets the edges.
            grafcet.ParmInitial();
            Point p = new Point(graphics_width / 2 - 60, 50);
            grafcet.step_input_point.Add(grafcet.step_list[0].step_number, p);

            grafcet.step_output_point.Add(grafcet.step_list[0].step_number, new Point(p.X, p.Y + step_rect_size.Height));
            LinkToStep(grafcet.step_list[0]); // output --> input
            LinkToStep(grafcet.step_list[0]);
        }

        /* * Memo: RuleView
         * just compute not drawing
         * start point: first point of grafcet
         */
        public void LinkToStep(Step step)
        {
            // 防止exception，若step已完成
            if (grafcet.step_finish_check[step.step_number])
                return;
            // Same guards as LinkTransfer: a finished step ends the walk, and a step with no
            // position is skipped.
            if (!grafcet.step_input_point.ContainsKey(step.step_number))
                return;

            // 從step_input_point取出step的輸入點位置
            Point p = grafcet.step_input_point[step.step_number];
            ComputeStep(p, step);
        }

        /// <summary>
        /// p is not used; there is no step-type switch here, so every step type continues the walk.
        /// </summary>
        private void ComputeStep(Point p, Step step)
        {
            StepToLink(step); // input --> output
        }

        /// <summary>
        /// Mirrors StepTransfer without EdgeUpdate: it marks the step finished and places the steps
        /// its outgoing link reaches. The join cases reuse the same readiness check and bar
        /// centring, so the computed positions match the drawn layout.
        /// </summary>
        private void StepToLink(Step step)
        {
            grafcet.step_finish_check[step.step_number] = true;
            Point p = grafcet.step_output_point[step.step_number];
            switch (step.link_output_type)
            {
                case LinkType.track:
                    ComputeTrack(p, step);
                    break;
                case LinkType.divergence_and:
                    ComputeDivergenceAnd(p, step);
                    break;
                case LinkType.divergence_or:
                    ComputeDivergenceOr(p, step);
                    break;
                case LinkType.convergence_and:
                    step = this.grafcet.step_list[step.link_output_number[0] % 10];
                    if (ConvergenceRequireCheck(step))
                    {
                        int min_x = MinStepOutputPoint(step);
                        int max_x = MaxStepOutputPoint(step);
                        int down_y = LowestStepOutputPoint(step);
                        int middle_x = min_x + (max_x - min_x) / 2;
                        ComputeConvergenceAnd(new Point(middle_x, down_y), step);
                    }
                    break;
                case LinkType.convergence_or:
                    step = this.grafcet.step_list[step.link_output_number[0] % 10];
                    if (ConvergenceRequireCheck(step))
                    {
                        int min_x = MinStepOutputPoint(step);
                        int max_x = MaxStepOutputPoint(step);
                        int down_y = LowestStepOutputPoint(step);
                        int middle_x = min_x + (max_x - min_x) / 2;
                        ComputeConvergenceOr(new Point(middle_x, down_y), step);
                    }
                    break;
                default:
                    break;
            }
        }

        /* * Memo: RuleView
         * compute various link and exist state
         * 1. track
         * 2. divergence_and
         * 3. divergence_or
         */
        private void ComputeTrack(Point p, Step step)
        {
            // Places the next step 50 below, as DrawTrack does. An already-placed target keeps its
            // point, and no routed link is computed for it.
            Point p2 = new Point(p.X, p.Y + track_v_length);
            int num = step.link_output_number[0];
            if (!grafcet.step_input_point.ContainsKey(num))
                grafcet.step_input_point.Add(num, p2);
            if (!grafcet.step_output_point.ContainsKey(num))
                grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
            LinkToStep(grafcet.step_list[num % 10]);
        }

        /// <summary>
        /// Same leg positions as DrawDivergenceAnd, each leg end 80 below p (50 + 30), and the same
        /// division by zero for a single output.
        /// </summary>
        private void ComputeDivergenceAnd(Point p, Step step)
        {
            int num_p = step.link_output_number.Count;
            int base_left = p.X - (divergence_base_length / 2) * num_p + 30;
            int base_interval = ((divergence_base_length * num_p) - 60) / (num_p - 1);
            int count = 0;
            foreach (int num in step.link_output_number)
            {
                Point p2 = new Point(base_left + base_interval * count, p.Y + divergence_and_top_v_length + divergence_and_bottom_v_length);
                if (!grafcet.step_input_point.ContainsKey(num))
                    grafcet.step_input_point.Add(num, p2);
                if (!grafcet.step_output_point.ContainsKey(num))
                    grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
                LinkToStep(grafcet.step_list[num % 10]);
                count += 1;
            }
        }

        /// <summary>
        /// Places the target 80 below p (25 + 5 + 50), matching DrawConvergenceAnd, and skips
        /// targets with fewer than two inputs.
        /// </summary>
        private void ComputeConvergenceAnd(Point p, Step step)
        {
            int step_number = step.link_input_number.Count;
            if (!(step_number > 1))
                return;

            Point p2 = new Point(p.X, p.Y + convergence_and_top_v_length + 5 + convergence_and_bottom_v_length);
            int num = step.step_number;
            if (!grafcet.step_input_point.ContainsKey(num))
                grafcet.step_input_point.Add(num, p2);
            if (!grafcet.step_output_point.ContainsKey(num))
                grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
            LinkToStep(step);
        }

        /// <summary>
        /// Leg ends sit 120 below p (50 + 70), matching DrawDivergenceOr.
        /// </summary>
        private void ComputeDivergenceOr(Point p, Step step)
        {
            int step_number = step.link_output_number.Count;
            int base_left = p.X - (divergence_base_length / 2) * step_number + 30;
            int base_interval = ((divergence_base_length * step_number) - 60) / (step_number - 1);

            int count = 0;
            foreach (int num in step.link_output_number)
            {
                Point p2 = new Point(base_left + base_interval * count, p.Y + divergence_or_top_v_length + divergence_or_bottom_v_length);
                if (!grafcet.step_input_point.ContainsKey(num))
                    grafcet.step_input_point.Add(num, p2);
                if (!grafcet.step_output_point.ContainsKey(num))
                    grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
                LinkToStep(grafcet.step_list[num % 10]);
                count += 1;
            }
        }

        /// <summary>
        /// Places the target 75 below p (25 + 50), matching DrawConvergenceOr. A single input makes
        /// step_number - 1 zero, so the division on the following lines throws before any
        /// placement.
        /// </summary>
        private void ComputeConvergenceOr(Point p, Step step)
        {
            int step_number = step.link_input_number.Count;
            int base_left = p.X - (convergence_base_length / 2) * step_number + 30;
            int base_interval = ((convergence_base_length * step_number) - 60) / (step_number - 1);

            // 到下個步驟
            Point p2 = new Point(p.X, p.Y + convergence_or_top_v_length + convergence_or_bottom_v_length);
            int num = step.step_number;
            if (!grafcet.step_input_point.ContainsKey(num))
                grafcet.step_input_point.Add(num, p2);
            if (!grafcet.step_output_point.ContainsKey(num))
                grafcet.step_output_point.Add(num, new Point(p2.X, p2.Y + step_rect_size.Height));
            LinkToStep(step);
        }
    }
}
