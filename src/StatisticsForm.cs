/*
 * Builds the statistics window around one Manager and one Statistics object. The controls supply
 * the arguments of Statistics' two draw methods: the dates go to both, the left row to the bar
 * chart and the right row to the pie chart. Every change handler redraws its chart from the
 * controls' current state, so neither chart keeps settings of its own. Choosing a filter field
 * refills the value box, and filterIds maps that box's item index back to the id the pie chart
 * needs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace BetManager
{
    /// <summary>
    /// The statistics window: the bar chart and the pie chart of the bet database, with a control
    /// for every argument of the two draw methods. Each chart is drawn when the window opens and
    /// again when one of its controls changes; the dates serve both.
    /// </summary>
    class StatisticsForm : Form
    {
        internal DateTimePicker start = new DateTimePicker();
        internal DateTimePicker end = new DateTimePicker();
        /// <summary>
        /// Choices selects the first item, so the first draw of each chart gets index 0 for every
        /// box except filterValue, which starts empty at index -1.
        /// </summary>
        internal ComboBox money = Choices("Profits", "Winnings", "Turnover", "# Bets");
        internal ComboBox barClasificacion = Choices("Absolute", "Type", "Sport", "Type of Bet", "Bookmaker", "Status");
        internal ComboBox tiempo = Choices("None", "Years", "Months", "Days");
        internal CheckBox curva = new CheckBox();
        internal CheckBox values = new CheckBox();
        internal ComboBox pieClasificacion = Choices("Type", "Sport", "Type of Bet", "Bookmaker", "Status");
        internal ComboBox filter = Choices("None", "Type", "Sport", "Type of Bet", "Bookmaker", "Status");
        internal ComboBox filterValue = Choices();
        internal ZedGraphControl zgc = new ZedGraphControl();
        internal ZedGraphControl zgc2 = new ZedGraphControl();
        // Ids of the filter value's choices, in the order of its items.
        private IList<int> filterIds = new int[0];
        private Manager manager;
        private Statistics statistics;

        public StatisticsForm(Manager manager)
        {
            this.manager = manager;
            statistics = new Statistics(zgc, zgc2);
            Text = "Bet Statistics";
            Size = new Size(1200, 720);
            start.Format = end.Format = DateTimePickerFormat.Short;
            curva.Text = "Trend line";
            values.Text = "Values";
            curva.AutoSize = values.AutoSize = true;
            // The date pickers are set to the first and last bet dates. With no bets, they keep
            // their default value. The handlers are attached only further down, so setting Value
            // here draws nothing.
            if (manager.apuestas.Count > 0)
            {
                // The bounds start at the extreme values, so the first bet replaces both of them.
                DateTime first = DateTime.MaxValue, last = DateTime.MinValue;
                foreach (Apuesta a in manager.apuestas)
                {
                    if (a.date < first) first = a.date;
                    if (a.date > last) last = a.date;
                }
                start.Value = first;
                end.Value = last;
            }

            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            // Two columns split 60/40 between the bar chart and the pie chart. The first two rows
            // size to their controls, and the third gives the charts all the height that is left.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            FlowLayoutPanel dates = Row("From", start, "To", end);
            table.Controls.Add(dates, 0, 0);
            table.SetColumnSpan(dates, 2);
            table.Controls.Add(Row("Money", money, "Classification", barClasificacion, "Time", tiempo, curva, values), 0, 1);
            table.Controls.Add(Row("Classification", pieClasificacion, "Filter", filter, "Value", filterValue), 1, 1);
            zgc.Dock = zgc2.Dock = DockStyle.Fill;
            table.Controls.Add(zgc, 0, 2);
            table.Controls.Add(zgc2, 1, 2);
            Controls.Add(table);

            // Each handler is one delegate instance, so the pie handler added to filterValue can
            // be removed and added back again by the filter handler.
            EventHandler bar = (s, e) => DrawBars();
            EventHandler pie = (s, e) => DrawPie();
            start.ValueChanged += bar;
            start.ValueChanged += pie;
            end.ValueChanged += bar;
            end.ValueChanged += pie;
            money.SelectedIndexChanged += bar;
            barClasificacion.SelectedIndexChanged += bar;
            tiempo.SelectedIndexChanged += bar;
            curva.CheckedChanged += bar;
            values.CheckedChanged += bar;
            pieClasificacion.SelectedIndexChanged += pie;
            filterValue.SelectedIndexChanged += pie;
            filter.SelectedIndexChanged += (s, e) =>
            {
                // The new choices are drawn once, below, not once per change of the value box.
                filterValue.SelectedIndexChanged -= pie;
                FillFilterValues();
                filterValue.SelectedIndexChanged += pie;
                DrawPie();
            };
            DrawBars();
            DrawPie();
        }

        private void DrawBars()
        {
            statistics.DibujarDiagramaBarras(manager, zgc, manager.apuestas, start.Value, end.Value, money.SelectedIndex, barClasificacion.SelectedIndex, tiempo.SelectedIndex, curva.Checked, values.Checked);
        }

        private void DrawPie()
        {
            // -1 stands for no value, which is the case when the filter is "None" and the box is
            // empty. Otherwise the selected item's position picks its id: Status with "Lost" at
            // index 2 gives id 2. For sports, bet types and bookmakers, the id is the database
            // key, which need not equal the index.
            int filter_value = filterValue.SelectedIndex < 0 ? -1 : filterIds[filterValue.SelectedIndex];
            // The pie list has no "Absolute", so 1 is added to line its index up with the bar
            // list's numbering: pie "Type" at index 0 is passed as 1, like bar "Type". The shown
            // name is passed as well, for the chart's filter caption.
            statistics.DibujarDiagramaSectores(manager, zgc2, manager.apuestas, start.Value, end.Value, pieClasificacion.SelectedIndex + 1, filter.SelectedIndex, filter_value, filterValue.Text);
        }

        /// <summary>
        /// Lists the choices of the filtered field in the value box and selects the first.
        /// </summary>
        private void FillFilterValues()
        {
            // Filter index 0, "None", matches no case, so this empty list clears the value box and
            // filterIds.
            SortedList<int, String> choices = new SortedList<int, String>();
            switch (filter.SelectedIndex)
            {
                case 1:
                    choices = Numbered("Simple", "Multi", "System");
                    break;
                case 2:
                    choices = manager.sports;
                    break;
                case 3:
                    choices = manager.betTypes;
                    break;
                case 4:
                    choices = manager.bookmakers;
                    break;
                case 5:
                    choices = Numbered("Pending", "Won", "Lost", "Void/Draw");
                    break;
            }
            // The keys and values of a SortedList come in the same ascending key order, so item i
            // of the box has the id filterIds[i].
            filterIds = choices.Keys;
            filterValue.Items.Clear();
            foreach (String name in choices.Values)
            {
                filterValue.Items.Add(name);
            }
            if (filterValue.Items.Count > 0)
            {
                filterValue.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Numbers the names 0, 1, 2… in the order given, so "Pending" gets 0 and "Void/Draw" gets
        /// 3.
        /// </summary>
        private static SortedList<int, String> Numbered(params String[] names)
        {
            SortedList<int, String> list = new SortedList<int, String>();
            for (int i = 0; i < names.Length; i++)
            {
                list.Add(i, names[i]);
            }
            return list;
        }

        private static ComboBox Choices(params String[] items)
        {
            ComboBox box = new ComboBox();
            // DropDownList allows only the listed items, so Text is always one of them or empty.
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.Items.AddRange(items);
            if (items.Length > 0)
            {
                box.SelectedIndex = 0;
            }
            return box;
        }

        /// <summary>
        /// A row of controls; a string becomes a label before the control that follows it.
        /// </summary>
        private static FlowLayoutPanel Row(params Object[] items)
        {
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.AutoSize = true;
            row.Dock = DockStyle.Fill;
            foreach (Object item in items)
            {
                // Any item that is not a Control must be a String, or the cast below throws.
                Control c = item as Control;
                if (c == null)
                {
                    // The name is qualified because ZedGraph, imported above, has a Label type
                    // too.
                    System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                    label.Text = (String)item;
                    label.AutoSize = true;
                    label.Anchor = AnchorStyles.Left;
                    c = label;
                }
                row.Controls.Add(c);
            }
            return row;
        }
    }
}
