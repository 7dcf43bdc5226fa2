using Xunit;
using Xunit.Abstractions;
namespace ZenvaRen.Tests.UIComponents;
[Collection("Container.Current")]
public class ScratchInflate(AppResourcesFixture fixture, ITestOutputHelper output) : IClassFixture<AppResourcesFixture>
{
    [Fact]
    public Task Inflate_all() => fixture.Loop.Run(() =>
    {
        var asm = typeof(ZenvaRen.Mobile.UIComponents.Dividers.Line).Assembly;
        var fails = new List<string>();
        output.WriteLine("IL " + typeof(ZenvaRen.Mobile.UIComponents.Icons.ProductIcon).GetMethod("InitializeComponent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetMethodBody().GetILAsByteArray().Length);
        foreach (var t in asm.GetTypes().Where(t => t.Namespace?.Contains("UIComponents") == true && typeof(Microsoft.Maui.Controls.BindableObject).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
        {
            try { Activator.CreateInstance(t); output.WriteLine("ok " + t.Name); }
            catch (Exception e) { fails.Add(t.Name + ": " + (e.InnerException ?? e).GetType().Name + " " + (e.InnerException ?? e).Message.Split('\n')[0]); }
        }
        Assert.True(fails.Count == 0, string.Join("\n", fails));
    });
}
[Collection("Container.Current")]
public class ScratchQuote(AppResourcesFixture fixture, ITestOutputHelper output) : IClassFixture<AppResourcesFixture>
{
    [Fact]
    public async Task Quote()
    {
        ZenvaRen.Mobile.UIComponents.Cards.QuoteCard card = null;
        await fixture.Loop.Run(() =>
        {
            card = new ZenvaRen.Mobile.UIComponents.Cards.QuoteCard { ProductTitle = "Car insurance" };
            card.QuoteOverviewDetails = new Dictionary<string, string> { ["Reg"] = "AB12CDE", ["Cover"] = "Comprehensive" };
            card.QuoteDate = DateTime.UtcNow;
            card.IsPending = true;
        });
        await Task.Delay(2500);
        await fixture.Loop.Run(() =>
        {
            var label = (Microsoft.Maui.Controls.Label)card.FindByName("QuoteOverviewDetailsLabel");
            output.WriteLine("overview: " + label.FormattedText);
            output.WriteLine("pending: " + ((Microsoft.Maui.Controls.Label)card.FindByName("PendingText")).Text + " " + card.IsPending);
        });
    }
}
