using To251;
using Xunit;

// Mono's Windows Forms crashes the test host when forms are made on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ToUpgrade.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void MainFormOpensWithItsIcon()
        {
            // Disposing frees the form's window before the next test makes one.
            using (MainForm form = new MainForm())
            {
                Assert.Equal("升级会生活家庭记账本到2.6", form.Text);
                Assert.Equal(16, form.Icon.Width);
            }
        }
    }
}
