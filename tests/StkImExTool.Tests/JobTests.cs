using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace StkImExTool.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Sets up two vehicles, a 2.2 GHz transmitter on the satellite and a receiver on the
        /// aircraft, with no ephemerides or samples. Tests add those by string replacement.
        /// "Sat1\n" matches only the satellite's own line, because the transmitter line ends in "
        /// 2.2\n".
        /// </summary>
        const string Scenario = "Scenario Demo 1 Jan 2026\n" +
            "Object Satellite/Sat1\nObject Aircraft/Plane1\n" +
            "Object Satellite/Sat1/Transmitter/Tx1 2.2\nObject Aircraft/Plane1/Receiver/Rx1\n";

        [Fact]
        public void ClosingTheWindowKeepsThePathsForTheNextStart()
        {
            string[] paths = { "/data/in.e", "/data/out.e", "/data/prof000.fad_udyn" };
            string[] boxes = { "ImpFile_textBox", "ExpEph_textBox", "ExpFadProf_textBox" };
            using (Window window = new Window())
            {
                // Shows the form first, so that Close closes a shown window as a user would.
                window.Form.Show();
                for (int i = 0; i < 3; i++)
                {
                    window.Set(boxes[i], paths[i]);
                }
                window.Form.Close();
            }
            using (Window window = new Window())
            {
                // The second form is new, so its boxes can hold these paths only if closing the
                // first one stored them beyond the form.
                Assert.Equal(paths, boxes.Select(box => window.Control<TextBox>(box).Text));
            }
        }

        [Fact]
        public void AttachWithoutARunningHostStaysRed()
        {
            using (Window window = new Window())
            {
                window.Click("ExpLoadScen_button_Click");
                Assert.EndsWith("Error: Attachment to open STK scenario failed.", window.Status);
            }
        }

        [Fact]
        public void ImportHandsTheFileToTheVehicle()
        {
            string dir = Window.TempDir();
            using (Window window = new Window())
            {
                // The missing file is refused before any host is attached.
                window.Set("ImpFile_textBox", Path.Combine(dir, "missing.e"));
                window.Click("Import_button_Click");
                Assert.EndsWith("Error: File to import does not exist.", window.Status);

                window.Attach(Scenario);
                File.WriteAllText(Path.Combine(dir, "in.e"), "imported ephemeris");
                window.Set("ImpFile_textBox", Path.Combine(dir, "in.e"));
                window.Set("ImpVehicle_comboBox", "Satellite/Sat1");
                window.Click("Import_button_Click");
                Assert.EndsWith("Ephemeris successfully imported.", window.Status);

                // With the default check box, the export takes the ExpFrom vehicle, as the next
                // test shows.
                window.Set("ExpFrom_comboBox", "Satellite/Sat1");
                window.Set("ExpEph_textBox", Path.Combine(dir, "out.e"));
                window.Click("ExpEph_button_Click");
                Assert.Equal("imported ephemeris", File.ReadAllText(Path.Combine(dir, "out.e")));
            }
        }

        [Fact]
        public void ExportWritesTheVehicleTheCheckBoxesChoose()
        {
            string dir = Window.TempDir();
            File.WriteAllText(Path.Combine(dir, "sat.e"), "from ephemeris");
            File.WriteAllText(Path.Combine(dir, "plane.e"), "to ephemeris");
            string outFile = Path.Combine(dir, "out.e");
            using (Window window = new Window())
            {
                window.Attach(Scenario.Replace("Sat1\n", "Sat1 " + Path.Combine(dir, "sat.e") + "\n")
                    .Replace("Plane1\n", "Plane1 " + Path.Combine(dir, "plane.e") + "\n"));
                window.Set("ExpFrom_comboBox", "Satellite/Sat1");
                window.Set("ExpTo_comboBox", "Aircraft/Plane1");
                window.Set("ExpEph_textBox", outFile);

                window.Click("ExpEph_button_Click");
                Assert.EndsWith("Ephemeris successfully exported.", window.Status);
                Assert.Equal("from ephemeris", File.ReadAllText(outFile));

                // Checking the second box makes the export take the ExpTo vehicle. The form
                // unchecks the first box, as RuleTests checks.
                window.Control<CheckBox>("ExpWhatEph1_checkBox").Checked = true;
                window.Click("ExpEph_button_Click");
                Assert.Equal("to ephemeris", File.ReadAllText(outFile));
            }
        }

        [Fact]
        public void FaderExportWritesTheProfileFromTheAccessReport()
        {
            string dir = Window.TempDir();
            // The delay falls by 1000.4 steps of 0.5 ns a second: 1000 entries of 1 ms each, at a
            // rate of 5e-7 s/s, which at 2.2 GHz is a Doppler of +1100 Hz.
            string pair = "Sample Satellite/Sat1/Transmitter/Tx1 Aircraft/Plane1/Receiver/Rx1 ";
            string samples = pair + "00:00:00.000 2e-5 -120.0 0\n" +
                pair + "00:00:01.000 1.94998e-5 -120.0 0\n" + pair + "00:00:02.000 1.89996e-5 -120.0 0\n";
            using (Window window = new Window())
            {
                // Drops " 2.2" so the transmitter has no frequency, which makes the frequency
                // query throw.
                window.Attach(Scenario.Replace(" 2.2\n", "\n") + samples);
                window.Set("ExpTrans_comboBox", "Satellite/Sat1/Transmitter/Tx1");
                window.Set("ExpRec_comboBox", "Aircraft/Plane1/Receiver/Rx1");
                window.Set("ExpFadProf_textBox", Path.Combine(dir, "prof000.fad_udyn"));
                window.Click("ExpProf_button_Click");
                Assert.EndsWith("Error: While building fader profile, transmitter frequency could not be read.", window.Status);

                window.Attach(Scenario + samples);
                // A name chosen with another extension is kept as it is, and refused below.
                window.Browse("ExpFadProfBrowse_button_Click", Path.Combine(dir, "prof.txt"));
                Assert.Equal(Path.Combine(dir, "prof.txt"), window.Control<TextBox>("ExpFadProf_textBox").Text);
                window.Set("ExpFadProf_textBox", Path.Combine(dir, "prof.fad_udyn"));
                window.Click("ExpProf_button_Click");
                Assert.EndsWith("Error: Profile file name has to end with *000.fad_udyn.", window.Status);
                // Neither the frequency failure nor the refused name left a file in the folder.
                Assert.Empty(Directory.GetFiles(dir));

                // The name now ends in 000.fad_udyn, which the form accepts.
                window.Set("ExpFadProf_textBox", Path.Combine(dir, "prof000.fad_udyn"));
                window.Click("ExpProf_button_Click");
                Assert.EndsWith("Fader profile successfully created.", window.Status);
            }
            // Reads the whole profile as little-endian 32-bit integers: a header of 6 values, then
            // 6 values for each entry.
            int[] profile = Profile.Read(Path.Combine(dir, "prof000.fad_udyn"));
            // Version, magic numbers, low-resolution grid, initial fine delay of 2e-5 s in 5 ps, sets.
            Assert.Equal(new[] { 0, 0, 0, 1, 4000000, 2001 }, profile.Take(6));
            // 2001 entries, as the sixth header value gives, of 6 integers each, after the 6
            // header integers.
            Assert.Equal(6 + 2001 * 6, profile.Length);
            // Field 4 of the first entry: 1100 Hz / 1e8 × 2^40 ≈ 12094627.9, so a margin of 1
            // allows for rounding.
            Assert.InRange(profile[6 + 4], 1100.0 / 1e8 * Math.Pow(2, 40) - 1, 1100.0 / 1e8 * Math.Pow(2, 40) + 1);
            // The reference file has the profile's name with .ref in place of .fad_udyn.
            Assert.True(File.Exists(Path.Combine(dir, "prof000.ref")));
        }
    }
}
