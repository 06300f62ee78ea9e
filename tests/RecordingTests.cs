using System.IO;
using System.Linq;
using System.Windows.Forms;
using PowerCam;
using Xunit;

namespace PowerCamPPT.Tests
{
    public class RecordingTests
    {
        [Fact]
        public void RecordWritesIndexDurationAndAbstract()
        {
            Ui.Run(() =>
            {
                using (Host h = new Host())
                {
                    h.StartRecording(1);
                    Ui.Pump(300);
                    h.App.Show.Next();
                    Ui.Pump(300);
                    h.App.Show.Next();
                    Ui.Pump(300);
                    h.StopRecording();

                    ProjectFsp fsp = new ProjectFsp();
                    Assert.True(fsp.Load(h.Project));
                    Assert.Equal(new[] { "Welcome to the Sample Deck", "Agenda Without a Title", "Slide 3" }, fsp.IndexList.Select(i => i.Title));
                    Assert.Equal(0, fsp.IndexList[0].Pos);
                    Assert.True(fsp.IndexList[2].Pos > fsp.IndexList[1].Pos);
                    Assert.Equal(FsApi.GetLength(h.Media), fsp.Duration);
                    Assert.Equal("1064x800", fsp.MaxScreenSize);
                    Assert.Equal("Sample Deck", fsp.Title);
                }
            });
        }
    }
}
