/*
 * Draws the bar and pie charts straight through Statistics from the test data file and checks
 * curve labels, axis slots and values.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Xunit;
using ZedGraph;

// The charts draw on WinForms controls, which are not used from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BetManager.Tests
{
    public class StatisticsTests
    {
        /// <summary>
        /// The data file is looked for beside the test assembly.
        /// </summary>
        internal static readonly String DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "bets.xml");
        /// <summary>
        /// xUnit creates a new instance for every test, so each test starts with its own Manager
        /// and controls.
        /// </summary>
        private readonly Manager manager = new Manager(DataFile);
        private readonly ZedGraphControl zgc = new ZedGraphControl();
        private readonly ZedGraphControl zgc2 = new ZedGraphControl();
        private readonly Statistics statistics;

        public StatisticsTests()
        {
            statistics = new Statistics(zgc, zgc2);
        }

        private double[] Values(int curve)
        {
            CurveItem c = zgc.GraphPane.CurveList[curve];
            // Y values are rounded to two decimals, so sums of decimal amounts compare exactly
            // with literals such as 47.25.
            return Enumerable.Range(0, c.Points.Count).Select(i => Math.Round(c.Points[i].Y, 2)).ToArray();
        }

        private void Bars(DateTime start, DateTime end, int money, int clasificacion, int tiempo)
        {
            // The trend line and value labels are turned off.
            statistics.DibujarDiagramaBarras(manager, zgc, manager.apuestas, start, end, money, clasificacion, tiempo, false, false);
        }

        [Fact]
        public void BarChartByStatusOverYears()
        {
            // Arguments: money 0 is Profits, classification 5 is Status, time 1 is Years.
            Bars(new DateTime(2023, 1, 1), new DateTime(2024, 12, 31), 0, 5, 1);

            GraphPane pane = zgc.GraphPane;
            Assert.Equal(new[] { "Won", "Lost", "Void/Draw", "Pending" }, pane.CurveList.Select(c => c.Label.Text));
            Assert.Equal(new[] { "2023", "2024" }, pane.XAxis.Scale.TextLabels);
            Assert.Equal(new[] { 47.25, 45.6 }, Values(0));
            Assert.Equal(new[] { -32.0, -18.0 }, Values(1));
            Assert.Equal("Profits (EUR)", pane.YAxis.Title.Text);
        }

        [Fact]
        public void BarChartIsNamedAfterItsCategory()
        {
            Bars(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), 3, 5, 2);

            Assert.Equal("Status Chart", zgc.GraphPane.Title.Text);
        }

        [Fact]
        public void BarChartGivesEachMonthOverSeveralYearsItsOwnSlot()
        {
            // November 2023 through February 2025 gives 2 + 12 + 2 = 16 month slots. 2023-11 is
            // slot 0, so 2024-m falls in slot m + 1, and 2024-12 in slot 13.
            Bars(new DateTime(2023, 11, 1), new DateTime(2025, 2, 1), 3, 0, 2);

            Assert.Equal(16, zgc.GraphPane.XAxis.Scale.TextLabels.Length);
            // Bets of 2023-12, 2024-01, 03, 05, 08, 11 and 12.
            double[] expected = new double[16];
            foreach (int slot in new[] { 1, 2, 4, 6, 9, 12, 13 })
            {
                expected[slot] = 1;
            }
            Assert.Equal(expected, Values(0));
        }

        [Fact]
        public void BarChartCountsDaysBetweenDatesWhenStartHasATimeOfDay()
        {
            // The one bet in range is on 2024-01-20.
            Bars(new DateTime(2024, 1, 19, 15, 0, 0), new DateTime(2024, 1, 21, 10, 0, 0), 3, 0, 3);

            // The days 19, 20 and 21 each get a slot, and the bet on the 20th lands in the middle
            // one.
            Assert.Equal(new[] { 0.0, 1.0, 0.0 }, Values(0));
        }

        [Fact]
        public void BarChartWithStartAfterEndHasNoSlots()
        {
            Bars(new DateTime(2024, 6, 1), new DateTime(2024, 1, 1), 3, 0, 2);

            Assert.Empty(zgc.GraphPane.XAxis.Scale.TextLabels);
        }

        [Fact]
        public void PieChartFilteredByStatusCountsBookmakers()
        {
            // Classification 4 is Bookmaker, filter 5 is Status, and id 1 is "Won", so each slice
            // counts the won bets of one bookmaker.
            statistics.DibujarDiagramaSectores(manager, zgc2, manager.apuestas, new DateTime(2023, 1, 1), new DateTime(2024, 12, 31), 4, 5, 1, "Won");

            GraphPane pane = zgc2.GraphPane;
            Assert.Equal(new[] { "North Odds:3", "Unknown:1", "River Book:1" }, pane.CurveList.Cast<PieItem>().Select(p => p.Label.Text + ":" + p.Value));
            Assert.Equal("Bookmaker Chart", pane.Title.Text);
            Assert.Equal("Filter by: Status\nValue: Won", ((TextObj)pane.GraphObjList[0]).Text);
        }
    }
}
