/*
 * Opens the form on the test data file and checks that the first draw and later control changes
 * reach the right chart.
 */
using System;
using System.Linq;
using Xunit;

namespace BetManager.Tests
{
    public class StatisticsFormTests
    {
        [Fact]
        public void EachChartIsRedrawnWhenOneOfItsControlsChanges()
        {
            using (StatisticsForm form = new StatisticsForm(new Manager(StatisticsTests.DataFile)))
            {
                // The start picker is set to the earliest bet date in the file.
                Assert.Equal(new DateTime(2023, 2, 11), form.start.Value);
                Assert.Equal("Profits (EUR)", form.zgc.GraphPane.YAxis.Title.Text);
                Assert.Equal("Type Chart", form.zgc2.GraphPane.Title.Text);

                form.money.SelectedIndex = 3;
                Assert.Equal("# Bets", form.zgc.GraphPane.YAxis.Title.Text);

                form.filter.SelectedIndex = 5;
                Assert.Equal(new[] { "Pending", "Won", "Lost", "Void/Draw" }, form.filterValue.Items.Cast<String>());
                // Index 2 of the Status choices is "Lost", so the pie is redrawn filtered by id 2,
                // and the caption shows the selected name.
                form.filterValue.SelectedIndex = 2;
                Assert.Equal(new[] { "Simple", "System", "Multi" }, form.zgc2.GraphPane.CurveList.Select(c => c.Label.Text));
                Assert.Equal("Filter by: Status\nValue: Lost", ((ZedGraph.TextObj)form.zgc2.GraphPane.GraphObjList[0]).Text);
            }
        }
    }
}
