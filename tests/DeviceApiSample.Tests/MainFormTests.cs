/*
 * Opens the main window and checks its combo box against every UserControl type in the
 * DeviceApiSample.Sources namespace. Choosing an entry must place that panel alone in panelArea,
 * and the panel must carry the window's major version. Choosing a panel a second time must bring
 * back the same instance rather than a new one.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static DeviceApiSample.Tests.Gui;

namespace DeviceApiSample.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void ListsEveryPanelAndShowsThePickWithTheDeviceVersion() => Run(() =>
        {
            var led = Open("aLedSet", out MainForm form);
            var combo = Get<ComboBox>(form, "comboBox");
            var area = Get<Panel>(form, "panelArea");
            var panels = typeof(MainForm).Assembly.GetTypes()
                .Where(t => t.Namespace == "DeviceApiSample.Sources" && typeof(UserControl).IsAssignableFrom(t)).Select(t => t.Name);
            // Both sides are sorted before comparing, so the order of items is ignored, but a
            // missing, extra or duplicated name still fails.
            Assert.Equal(panels.OrderBy(n => n), combo.Items.Cast<string>().OrderBy(n => n));
            Assert.Equal(43, combo.Items.Count);
            Assert.Equal(60u, Get<uint>(led, "m_dwMajorVersion"));    // "DEV-6000"

            combo.SelectedItem = "aDeviceGetCpldVersion";
            Application.DoEvents();
            var cpld = area.Controls.Cast<Control>().Single();
            Assert.Equal("3.2", Get<TextBox>(cpld, "textBox").Text);
            Assert.Equal(60u, Get<uint>(cpld, "m_dwMajorVersion"));

            combo.SelectedItem = "aLedSet";
            Assert.Same(led, area.Controls.Cast<Control>().Single());
        });
    }
}
