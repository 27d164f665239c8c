/*
 * Draws two ZedGraph charts from a list of Apuesta records. The bar chart sums profits, winnings,
 * stake or a count per category and per time slot. The pie chart counts bets per category after an
 * optional filter. The constructor styles both panes once; each drawing method then clears the
 * pane's curves and text objects, rebuilds the series and refreshes the control. Names for sport,
 * bet type and bookmaker come from Manager lookups, and an empty lookup result is shown as
 * "Unknown". Colours are random on each call, so they change with every redraw.
 */
using System;
using System.Collections;

using ZedGraph;
using System.Drawing;
using System.Globalization;

namespace BetManager
{
    /// <summary>
    /// One category label with its running total. Being a value type, a Stat read from an ArrayList
    /// is a copy, so updates must be written back into the list.
    /// </summary>
    struct Stat
    {
        public Stat(double value, String label)
        {
            this.value = value;
            this.label = label;
        }
        public double value;
        public String label;
    }
    class Statistics
    {
        /// <summary>
        /// zgc is set up as a bar chart with a text X axis, and zgc2 as a pie chart with legend and
        /// axes hidden. Both get a white chart area over a vertical blue gradient.
        /// </summary>
        public Statistics(ZedGraphControl zgc, ZedGraphControl zgc2)
        {
            //Grafico de Barras
            GraphPane myPane = zgc.GraphPane;
            myPane.Title.FontSpec.FontColor = Color.Black;
            myPane.Title.FontSpec.Size = 18;
            myPane.XAxis.MajorTic.IsBetweenLabels = true;
            myPane.XAxis.Scale.FontSpec.FontColor = Color.Black;
            myPane.XAxis.Scale.FontSpec.IsBold = true;
            myPane.XAxis.Scale.FontSpec.Size = 11;
            myPane.XAxis.Title.Text = "";
            myPane.XAxis.Title.FontSpec.Size = 16;
            // A text axis places points by ordinal position, so the TextLabels assigned at the end
            // of DibujarDiagramaBarras line up with the bars.
            myPane.XAxis.Type = AxisType.Text; 
            myPane.YAxis.Scale.FontSpec.FontColor = Color.Black;
            myPane.YAxis.Scale.FontSpec.IsBold = true;
            myPane.YAxis.Title.FontSpec.Size = 16;
            myPane.Chart.Fill = new Fill(Color.White);
            myPane.Fill = new Fill(new Color[] { Color.FromArgb(223, 241, 249), Color.FromArgb(175, 225, 249) }, 90f);

            //Grafico de Sectores
            myPane = zgc2.GraphPane;
            myPane.Title.FontSpec.FontColor = Color.Black;
            myPane.Title.FontSpec.Size = 18;
            myPane.Legend.IsVisible = false;
            myPane.XAxis.IsVisible = false;
            myPane.YAxis.IsVisible = false;
            myPane.Chart.Fill.Type = FillType.None;
            myPane.Chart.Fill = new Fill(Color.White);
            myPane.Fill = new Fill(new Color[] { Color.FromArgb(223, 241, 249), Color.FromArgb(175, 225, 249) }, 90f);            
        }

        /// <summary>
        /// tiempo picks the time slots (0 one slot, 1 per year, 2 per month, 3 per day), money
        /// picks the measure (0 benefits, 1 winnings, 2 stake, 3 bet count) and clasificacion picks
        /// the category (0 none, then type, sport, bet type, bookmaker, status). Bets are grouped
        /// into barAux[slot] as lists of Stat, then pivoted so each category becomes one bar series
        /// across the slots.
        /// </summary>
        public void DibujarDiagramaBarras(Manager manager, ZedGraphControl zgc, ArrayList apuestasList, DateTime start, DateTime end, int money, int clasificacion, int tiempo, bool curva, bool values)
        {
            String title = "";
            String yAxisTitle = "";
            int numCada = 0;
            ArrayList barAux = new ArrayList();
            switch (tiempo)
            {
                case 0:
                    numCada = 0;
                    break;
                case 1:
                    numCada = end.Year - start.Year;
                    break;
                case 2:
                    // Counts calendar months between the two dates. For example, a start in March
                    // and an end in January two years later gives 2*12 + 1 - 3 = 22, so there are
                    // 23 slots after the +1 below.
                    numCada = (end.Year - start.Year) * 12 + end.Month - start.Month;
                    break;
                case 3:
                    TimeSpan dif = end.Date - start.Date;
                    numCada = dif.Days;
                    break;
            }
            // The range is inclusive, so equal start and end still give one slot; a start after
            // the end gives none.
            numCada = Math.Max(numCada + 1, 0);
            for (int i = 0; i < numCada; i++)
            {
                barAux.Add(new ArrayList());
            }

            foreach (Apuesta a in apuestasList)
            {
                // For sport and bet type only single bets (nType 0) are counted, as the category
                // is read from bets[0]; every other classification takes all bets.
                if ((clasificacion != 2 && clasificacion != 3) || a.nType == 0)
                {
                // Compares dates only, with both ends included. When start is after end, no bet
                // passes, so the empty barAux is never indexed.
                if (a.date.Date >= start.Date && a.date.Date <= end.Date)
                {
                    int time=0;
                    switch (tiempo)
                    {
                        case 0:
                            time = 0;
                            break;
                        case 1:
                            // Each slot index uses the same formula as numCada above, so any bet
                            // inside the range lands in slot 0 to numCada-1.
                            time = a.date.Year - start.Date.Year;
                            break;
                        case 2:
                            time = (a.date.Year - start.Year) * 12 + a.date.Month - start.Date.Month; 
                            break;
                        case 3:
                            // Days between dates, as the range check compares dates only.
                            TimeSpan dif = a.date.Date -start.Date;
                            time = dif.Days;
                            break;
                    }
                    String desc = "";
                    switch (clasificacion)
                    {
                        // All bets share the empty label, so each slot ends up with a single Stat.
                        case 0:
                            desc = "";
                            title = "Absolute";
                            break;
                        case 1:
                            // A type outside 0 to 2 keeps the empty label.
                            switch(a.nType){
                                case 0:
                                    desc = "Simple";
                                    break;
                                case 1:
                                    desc = "Multi";
                                    break;
                                case 2:
                                    desc = "System";
                                    break;
                            }
                            title = "Type";
                            break;
                        case 2:
                            desc = manager.GetSportValue(a.bets[0].nSport);
                            if (desc.Equals(""))
                            {
                                desc = "Unknown";
                            }
                            title = "Sport";
                            break;
                        case 3:
                            desc = manager.GetBetTypeValue(a.bets[0].nBetType);
                            if (desc.Equals(""))
                            {
                                desc = "Unknown";
                            }
                            title = "Type of Bet";
                            break;
                        case 4:
                            desc = manager.GetBookmakerValue(a.nBookMaker);
                            if (desc.Equals(""))
                            {
                                desc = "Unknown";
                            }
                            title = "Bookmaker";
                            break;
                        case 5:
                            switch (a.nStatus)
                            {
                                case 0:
                                    desc = "Pending";
                                    break;
                                case 1:
                                    desc = "Won";
                                    break;
                                case 2:
                                    desc = "Lost";
                                    break;
                                case 3:
                                    desc = "Void/Draw";
                                    break;

                            }
                            title = "Status";
                            break;

                    }
                    // With a single slot the category names become the X labels, so a name over 12
                    // characters is cut to its first 9 plus "..."; a 15-character name becomes 12
                    // characters.
                    if (tiempo == 0)
                    {
                        if (desc.Length > 12)
                        {
                            desc = desc.Substring(0, 9) + "...";
                        }                        
                    }
                    ArrayList o = (ArrayList)barAux[time];
                    // Gives the index of this slot's Stat with the same label, or -1.
                    int cual = SearchForExisting(o, desc);
                    double numero =0;
                    switch (money)
                    {
                        case 0:
                            numero = (Double)a.dBenefits;
                            yAxisTitle = "Profits (" + manager.GetDBCurrency() + ")";
                            break;
                        case 1:
                            numero = (Double)a.dWinings;
                            yAxisTitle = "Winnings (" + manager.GetDBCurrency() + ")";
                            break;
                        case 2:
                            numero = (Double)a.dStake;
                            yAxisTitle = "Turnover (" + manager.GetDBCurrency() + ")";
                            break;
                        case 3:
                            // Adding 1 per bet turns the sum into a count.
                            numero = 1;
                            yAxisTitle = "# Bets";
                            break;
                    }
                    if (cual == -1)
                    {
                        Stat s = new Stat(numero, desc);
                        o.Add(s);
                    }
                    else
                    {
                        // o[cual] unboxes a copy, so the updated Stat replaces the old one at the
                        // same index, which keeps the list order.
                        Stat s2 = (Stat)o[cual];
                        s2.value += numero;
                        o.RemoveAt(cual);
                        o.Insert(cual, s2);
                    }
                }
                }
            }
            // The pane is reused between calls, so old bars, lines and text are removed first.
            zgc.GraphPane.CurveList.Clear();
            zgc.GraphPane.GraphObjList.Clear();
            GraphPane pane = zgc.GraphPane;
            int cada = 0;
            // Collects each distinct label across all slots in first-seen order. A label's index
            // here is its series index, and cada is the number of distinct labels.
            ArrayList unicos = new ArrayList();
            foreach (ArrayList al in barAux)
            {
                foreach (Stat t in al)
                {
                    if (!unicos.Contains(t.label))
                    {
                        unicos.Add(t.label);
                        cada++;
                    }
                }
            }
            String category = title;
            String[] labels = new String[numCada];
            ArrayList lista = new ArrayList();
            ArrayList lista2 = new ArrayList();
            Random rnd = new Random();
            for (int i = 0; i < numCada; i++)
            {
                // One value per distinct label, left at 0 where a label has no bets in this slot.
                double[] valores = new double[cada];
                ArrayList apAlista = (ArrayList)barAux[i];
                foreach (Stat t in apAlista)
                {
                        valores[unicos.IndexOf(t.label)] = t.value;
                }
                // Reused here for the x label; the chart title takes the category name kept above.
                title = "";
                switch (tiempo)
                {
                        case 0:
                            title="Absolute";
                            break;
                        case 1:
                        title = "" + (start.Year+i);
                        break;
                        case 2:
                        // Gives the upper-cased short month name with no year, so the same month
                        // in different years shows the same label.
                        title = String.Format("{0:MMM}", start.Date.AddMonths(i)).ToUpper();
                        break;
                        case 3:
                            // The current culture's month-day pattern decides whether month or day
                            // comes first, joined by the culture's date separator; a pattern
                            // starting with M gives month, separator, day.
                            String patron = CultureInfo.CurrentCulture.DateTimeFormat.MonthDayPattern;
                            if (patron[0] == 'M' || patron[0] == 'm')
                                title = String.Format("{0:MM}", start.Date.AddDays(i)).ToUpper() + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator + String.Format("{0:dd}", start.Date.AddDays(i)).ToUpper();
                            else
                                title = String.Format("{0:dd}", start.Date.AddDays(i)).ToUpper() + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator + String.Format("{0:MM}", start.Date.AddDays(i)).ToUpper();
                        break;
                }
                if (tiempo != 0)
                {
                    labels[i] = title;
                    lista.Add(valores);
                    // With no category each slot has at most one label, so valores[0] is the slot
                    // total. These totals feed the optional line, including 0 for empty slots once
                    // any bet exists.
                    if (clasificacion == 0)
                    {
                        if (valores.GetLength(0) > 0)
                        {
                            lista2.Add(valores[0]);
                        }
                    }
                }
                else
                {
                    Color color = Color.FromArgb((int)(rnd.NextDouble() * 255), (int)(rnd.NextDouble() * 255), (int)(rnd.NextDouble() * 255));
                    // With a single slot the whole chart is one bar item with one point per
                    // category, and it has no legend entry because the label is null.
                    BarItem myCurve = pane.AddBar(null, null, valores, color);
                    myCurve.Bar.Fill = new Fill(color, Color.White, color);
                }
            }
            if (curva)
            {
                // lista2 is filled only when tiempo is not 0 and clasificacion is 0, so in every
                // other case this line has no points.
                LineItem myCurve = pane.AddCurve(null, null, (double[])lista2.ToArray(typeof(double)), Color.Black, SymbolType.Circle);
                myCurve.Line.Width = 1.5F;
                myCurve.Line.Color = Color.Black;
                myCurve.Symbol.Fill = new Fill(Color.Black);
                myCurve.Symbol.Size = 6F;
            }
            if (tiempo != 0)
            {
                // Pivot: for label i, take its value from each slot's array in turn, so each
                // category becomes one legend entry with one bar per time slot.
                for (int i = 0; i < cada; i++)
                {
                    double[] valores = new double[lista.Count];
                    for (int k = 0; k < lista.Count; k++)
                    {
                        double[] aux = (double[])lista[k];
                        valores[k] = aux[i];
                    }
                    Color color = Color.FromArgb((int)(rnd.NextDouble() * 255), (int)(rnd.NextDouble() * 255), (int)(rnd.NextDouble() * 255));
                    BarItem myCurve = pane.AddBar((String)unicos[i], null, valores, color);
                    myCurve.Bar.Fill = new Fill(color, Color.White, color);
                }
                pane.XAxis.Scale.TextLabels = labels;
            }
            else
            {
                // unicos is in the same order as the indices in valores, so each category name
                // sits under its own bar.
                pane.XAxis.Scale.TextLabels = (String[])unicos.ToArray(typeof(string));
            }
            pane.Title.Text = category + " Chart";
            pane.YAxis.Title.Text = yAxisTitle;
            // Scales are recomputed for the new data before value labels are added and the control
            // is redrawn.
            zgc.AxisChange();
            if (values)
            {
                // Value labels use two decimals and sit at the bar ends instead of the bar
                // centres.
                BarItem.CreateBarLabels(pane, false, "n2");
            }
            zgc.Refresh();
        }
        /// <summary>
        /// Linear search by exact label match; returns the first matching index, or -1 if none is
        /// found.
        /// </summary>
        private int SearchForExisting(ArrayList al, String value)
        {
            for (int i = 0; i < al.Count;i++ )
            {
                if(((Stat)al[i]).label.Equals(value))return i;
            }
            return -1;
        }
  


        /// <summary>
        /// Counts bets per category label into two parallel lists, sectorizacion for labels and
        /// sectorization_value for counts, and draws one slice for each. filter 0 means no filter;
        /// 1 to 5 keep only bets whose type, sport, bet type, bookmaker or status equals
        /// filter_value. valor_filtro is only shown as text. A clasificacion outside 1 to 5 leaves
        /// every label empty, so no slices are drawn.
        /// </summary>
        public void DibujarDiagramaSectores(Manager manager, ZedGraphControl zgc, ArrayList apuestasList, DateTime start, DateTime end, int clasificacion, int filter, int filter_value, String valor_filtro)
        {
            zgc.GraphPane.CurveList.Clear();
            zgc.GraphPane.GraphObjList.Clear();
            GraphPane pane = zgc.GraphPane;            
            ArrayList sectorizacion = new ArrayList();
            ArrayList sectorization_value = new ArrayList();
            String description = "";
            String filterDescription = "";
            foreach (Apuesta a in apuestasList)
            {
                if (filter > 0)
                {
                    // A bet stays rejected unless its field matches.
                    Boolean rejected = true;
                    switch (filter)
                    {
                        case 1:
                            filterDescription = "Type";
                            if (a.nType == filter_value)
                            {
                                rejected = false;
                            }
                            break;
                        case 2:
                            filterDescription = "Sport";
                            // Sport and bet type filters let only single bets through, since they
                            // are read from the first leg.
                            if (a.nType == 0 && a.bets[0].nSport == filter_value)
                            {
                                rejected = false;
                            }
                            break;
                        case 3:
                            filterDescription = "Type of Bet";
                            if (a.nType == 0 && a.bets[0].nBetType == filter_value)
                            {
                                rejected = false;
                            }
                            break;
                        case 4:
                            filterDescription = "Bookmaker";
                            if (a.nBookMaker == filter_value)
                            {
                                rejected = false;
                            }
                            break;
                        case 5:
                            filterDescription = "Status";
                            if (a.nStatus == filter_value)
                            {
                                rejected = false;
                            }
                            break;
                    }
                    // The filter runs before the date check, so filterDescription is set even when
                    // no bet falls in the range.
                    if (rejected) continue;
                }
                
                if (a.date.Date >= start.Date && a.date.Date <= end.Date)
                {
                    String desc = "";
                    switch (clasificacion)
                    {
                        case 1:
                            switch (a.nType)
                            {
                                case 0:
                                    desc = "Simple";
                                    break;
                                case 1:
                                    desc = "Multi";
                                    break;
                                case 2:
                                    desc = "System";
                                    break;
                            }
                            description = "Type";
                            break;
                        case 2:
                            // Bets that are not single keep an empty label here and are left out
                            // of the count below.
                            if (a.nType == 0)
                            {
                                desc = manager.GetSportValue(a.bets[0].nSport);
                                if (desc.Equals(""))
                                {
                                    desc = "Unknown";
                                }
                            }
                            description = "Sport";
                            break;
                        case 3:
                            if (a.nType == 0)
                            {
                                desc = manager.GetBetTypeValue(a.bets[0].nBetType);
                                if (desc.Equals(""))
                                {
                                    desc = "Unknown";
                                }
                            }
                            description = "Type of Bet";
                            break;
                        case 4:
                            desc = manager.GetBookmakerValue(a.nBookMaker);
                            if (desc.Equals(""))
                            {
                                desc = "Unknown";
                            }
                            description = "Bookmaker";
                            break;
                        case 5:
                            switch (a.nStatus)
                            {
                                case 0:
                                    desc = "Pending";
                                    break;
                                case 1:
                                    desc = "Won";
                                    break;
                                case 2:
                                    desc = "Lost";
                                    break;
                                case 3:
                                    desc = "Void/Draw";
                                    break;
                                case 4:
                                    desc = "System";
                                    break;

                            }
                            description = "Status";
                            break;
                    }
                    // Bets with an empty label add no slice, for example an unknown type or
                    // status.
                    if (!desc.Equals(""))
                    {
                        if (sectorizacion.Contains(desc))
                        {
                            int index = sectorizacion.IndexOf(desc);
                            // Counts are stored boxed, so the incremented value replaces the old
                            // one at the same index, which keeps both lists aligned.
                            Int32 num = (Int32)sectorization_value[index];
                            num++;
                            sectorization_value.RemoveAt(index);
                            sectorization_value.Insert(index, num);
                        }
                        else
                        {
                            sectorizacion.Add(desc);
                            sectorization_value.Add(1);
                        }
                    }
                }
            }
            Random rnd = new Random();

            for (int i = 0; i < sectorization_value.Count; i++)
            {
                Color color = Color.FromArgb((int)(rnd.NextDouble() * 255), (int)(rnd.NextDouble() * 255), (int)(rnd.NextDouble() * 255));
                // The slice size is the bet count. The fill goes from the colour to white at 90
                // degrees, and each slice is pulled out from the centre by 0.05.
                PieItem pie = pane.AddPieSlice((Int32)sectorization_value[i],color,Color.White,90F,0.05f, (String)sectorizacion[i]);
                pie.LabelDetail.FontSpec.FontColor = Color.White;
                pie.LabelDetail.FontSpec.IsDropShadow = true;
                pie.LabelDetail.FontSpec.DropShadowOffset=0.12F;
                pie.LabelDetail.FontSpec.IsBold = true;
                pie.LabelDetail.FontSpec.Size = 11;
                pie.LabelDetail.FontSpec.Fill = new Fill(Color.FromArgb(70, 109, 127)); 
                pie.LabelDetail.FontSpec.Border.Width = 1f;

            }
            pane.Chart.Fill.Type = FillType.None;
            // description is set only when at least one bet passes both the filter and the date
            // range with clasificacion 1 to 5, so the empty case covers all of these.
            if (description.Equals(""))
            {
                pane.Title.Text = "Filter rules did not match any bet";
            }else
                pane.Title.Text = description + " Chart";
            if (filter > 0)
            {
                // Placed at 5% across and 10% down the pane, aligned by its top-left corner.
                TextObj text = new TextObj("Filter by: " + filterDescription + "\nValue: " + valor_filtro, 0.05f, 0.1f, CoordType.PaneFraction);
                text.Location.AlignH = AlignH.Left;
                text.Location.AlignV = AlignV.Top;
                text.FontSpec.Border.IsVisible = true;
                text.FontSpec.IsBold = true;
                text.FontSpec.Fill = new Fill(Color.White, Color.FromArgb(217, 226, 234), 90f);
                text.FontSpec.StringAlignment = StringAlignment.Center;
      
                pane.GraphObjList.Add(text);
                // A black-filled copy is added, shifted right by 0.008 and down by 0.01 of the
                // pane.
                TextObj text2 = new TextObj(text);
                text2.FontSpec.Fill = new Fill(Color.Black);
                text2.Location.X +=0.008F;
                text2.Location.Y += 0.01F;
                pane.GraphObjList.Add(text2);
            }
            zgc.AxisChange();
            zgc.Refresh();
        }
    }
}
