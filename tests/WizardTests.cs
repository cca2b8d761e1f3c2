using System.Windows.Forms;
using Xunit;

namespace OLMConverterWizard.Tests
{
    public class WizardTests
    {
        [Fact]
        public void StartsAndWalksToSourceWhereAnEmptyPathIsRefused()
        {
            using (Wizard wizard = new Wizard())
            {
                Assert.Equal("OLM Converter Wizard - Full Edition", wizard.Window.Text);
                Assert.True(wizard.Get<RichTextBox>("rtbWelcome").Visible);
                wizard.Click("btnNext");
                Assert.True(wizard.Get<Panel>("panelSource").Visible);
                wizard.Click("btnNext");
                Assert.Equal(new[] { "Please select OLM source path" }, wizard.Messages);
                Assert.Equal(2, wizard.Get<int>("iCurrStep"));
                wizard.Click("btnBack");
                Assert.Equal("Do you wish to stop / go back in migration?", wizard.Messages[1]);
                Assert.True(wizard.Get<RichTextBox>("rtbWelcome").Visible);
            }
        }
    }
}
