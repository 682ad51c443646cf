/*
 * Checks formula channels: a calculation built on a demo data source maps each sample through the
 * formula, and the formula dialog reports whether an expression parses.
 */
using Arithmetic;
using InterfaceFactoryNS.CommonTypes;
using Xunit;

public class ArithmeticTests
{
    [Fact]
    public void CalculatedChannelIsComputedFromItsDataSource()
    {
        // Demo Channel1 holds 11.25, 12.25 … 35.25, four times over.
        var calc = new CalculationsManager<float>("1 + Channel1 * (3 - 1)");
        calc.SetDataSource(new DataSourcesDemo(), 0);
        Assert.True(calc.Build());

        var samples = calc.GetEnumerator();
        Assert.Equal(100, samples.TotalNumberOfSamples());
        // The first demo sample, 11.25, gives 1 + 11.25 × 2 = 23.5; the next, 12.25, gives 25.5.
        Assert.Equal(23.5f, samples.GetSampleAndMove());
        Assert.Equal(25.5f, samples.GetSampleAndMove());

        // A variable used twice is one value; the operands pop in their own order.
        var twice = new CalculationsManager<float>("T - 2 * T");
        Assert.True(twice.Build());
        // With T = 3, T - 2 * T is 3 - 6 = -3, which comes back as text.
        twice.UpdateVariables("T", 3);
        Assert.Equal("-3", twice.Calulcation());
    }

    [Fact]
    public void FormulaDialogRefusesAnInvalidFormula()
    {
        using (var dialog = new ArithmeticUI_Debug(new VirtualChannelIndex(0)))
        {
            dialog.Expression = "Channel1 * + 2";
            Assert.False(dialog.ValidExpression);
            dialog.Expression = "(Channel2 - 0.25) / 2";
            Assert.True(dialog.ValidExpression);
        }
    }
}
