/*
 * Tests that run the converter end to end: the movie or images go in, a GIF is written, and its
 * bytes are parsed to check size, frame count, delay and loop count. xUnit builds a new instance
 * for each test, so each test gets its own temporary folder and converter. The constructor creates
 * the converter, which must report success, and Dispose deletes it and the folder. Movie inputs
 * come from ffmpeg, which must be on the PATH.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using TorleZo;
using Xunit;

namespace TorleZo.Tests {
    /// <summary>
    /// Drives MovieToGif as StartButton_Click does, through the replacement converter library, and
    /// reads the GIF that comes out.
    /// </summary>
    public class MovieToGifTests : IDisposable {
        /// <summary>
        /// The folder name holds non-ASCII characters, so every path handed to the converter does
        /// too.
        /// </summary>
        private readonly string dir_ = Path.Combine(Path.GetTempPath(), "変換" + Path.GetRandomFileName());
        private readonly MovieToGif converter_ = new MovieToGif();

        public MovieToGifTests() {
            Directory.CreateDirectory(dir_);
            Assert.True(converter_.create());
        }

        public void Dispose() {
            converter_.delete();
            Directory.Delete(dir_, true);
        }

        private string Movie(int seconds) {
            string path = Path.Combine(dir_, "動画.mp4");
            // This writes a 320x240, 30 fps lavfi test pattern. -y overwrites any earlier movie at
            // the same path.
            var ffmpeg = Process.Start("ffmpeg", "-v error -y -f lavfi -i testsrc=size=320x240:rate=30 -t "
                                       + seconds + " \"" + path + "\"");
            ffmpeg.WaitForExit();
            return path;
        }

        /// <summary>
        /// Walks the GIF's blocks: its screen size, the frames, the first frame's delay and the
        /// NETSCAPE loop count (-1 without one).
        /// </summary>
        private static int[] ReadGif(string path) {
            byte[] d = File.ReadAllBytes(path);
            int width = d[6] | d[7] << 8, height = d[8] | d[9] << 8, frames = 0, delay = -1, loop = -1;
            // Skips the 6-byte header and the 7-byte screen descriptor, plus the global colour
            // table if the flag is set: 3 bytes times 2^(n+1) entries.
            int i = 13 + ((d[10] & 0x80) != 0 ? 3 << ((d[10] & 7) + 1) : 0);
            while(d[i] != 0x3B) {
                if(d[i] == 0x21) {
                    // In a graphic control block, i+2 is the size byte and i+3 the flags, so the
                    // little-endian delay, in hundredths of a second, sits at i+4.
                    if(d[i + 1] == 0xF9 && delay < 0) {
                        delay = d[i + 4] | d[i + 5] << 8;
                    }
                    if(d[i + 1] == 0xFF && d[i + 3] == (byte)'N') {
                        // After the 11 bytes of NETSCAPE2.0 come a size byte and a sub-block id,
                        // so the loop count is at i+16.
                        loop = d[i + 16] | d[i + 17] << 8;
                    }
                    i += 2;
                } else {
                    frames++;
                    // Skips the 10-byte image descriptor, any local colour table and the LZW
                    // code-size byte, leaving i on the first data sub-block.
                    i += 10 + ((d[i + 9] & 0x80) != 0 ? 3 << ((d[i + 9] & 7) + 1) : 0) + 1;
                }
                // Both kinds of block end in sub-blocks, each prefixed by its length, and a zero
                // length ends the chain.
                while(d[i] != 0) {
                    i += d[i] + 1;
                }
                i++;
            }
            return new int[] { width, height, frames, delay, loop };
        }

        [Fact]
        public void MovieAtOutputFPSAndWidthWithBlend() {
            converter_.fps = 10;
            converter_.width = 160;
            converter_.filter = 0;
            converter_.loopCount = 3;
            converter_.frameBlend = true;
            converter_.addInputFile(Movie(2));
            string gif = Path.Combine(dir_, "出力.gif");
            Assert.Equal(0, converter_.startConvert(gif));
            // 320x240 scaled to width 160 gives 160x120. 2 s at 10 fps gives 20 frames with a
            // delay of 10 hundredths.
            Assert.Equal(new int[] { 160, 120, 20, 10, 3 }, ReadGif(gif));
            Assert.Equal(converter_.total, converter_.progress);
        }

        [Fact]
        public void MovieKeepsItsFPSAndSize() {
            converter_.width = 100;
            // The width of 100 is ignored here: 1 s of 30 fps input keeps 320x240 and gives 30
            // frames.
            converter_.inputFPS = true;
            converter_.inputWidth = true;
            converter_.addInputFile(Movie(1));
            string gif = Path.Combine(dir_, "out.gif");
            Assert.Equal(0, converter_.startConvert(gif));
            int[] read = ReadGif(gif);
            Assert.Equal(new int[] { 320, 240, 30 }, new int[] { read[0], read[1], read[2] });
        }

        [Fact]
        public void ImagesBecomeFramesInOrder() {
            Color[] colors = { Color.Red, Color.Lime, Color.Blue };
            for(int n = 0; n < colors.Length; n++) {
                using(var image = new Bitmap(64, 32)) {
                    using(Graphics g = Graphics.FromImage(image)) {
                        g.Clear(colors[n]);
                    }
                    string path = Path.Combine(dir_, n + ".png");
                    image.Save(path, ImageFormat.Png);
                    converter_.addInputFile(path);
                }
            }
            converter_.fps = 5;
            converter_.width = 32;
            converter_.loopCount = 0;
            converter_.filter = 16;
            string gif = Path.Combine(dir_, "画像.gif");
            Assert.Equal(0, converter_.startConvert(gif));
            // 5 fps gives a delay of 20 hundredths, and 64x32 at width 32 gives 32x16.
            Assert.Equal(new int[] { 32, 16, 3, 20, 0 }, ReadGif(gif));
            using(Image frames = Image.FromFile(gif)) {
                for(int n = 0; n < colors.Length; n++) {
                    frames.SelectActiveFrame(FrameDimension.Time, n);
                    Color c = ((Bitmap)frames).GetPixel(0, 0);
                    // A small sum of channel differences is allowed, since the GIF palette may
                    // shift the colours a little.
                    Assert.True(Math.Abs(c.R - colors[n].R) + Math.Abs(c.G - colors[n].G) + Math.Abs(c.B - colors[n].B) < 16);
                }
            }
        }

        [Fact]
        public async Task CancelStopsTheConversion() {
            converter_.addInputFile(Movie(20));
            string gif = Path.Combine(dir_, "cancel.gif");
            Task<int> run = Task.Factory.StartNew(() => converter_.startConvert(gif));
            // Waits until the conversion shows some progress, or has ended, so that the cancel
            // flag is set mid-run.
            while(converter_.progress == 0 && converter_.step == 0 && !run.IsCompleted) {
                System.Threading.Thread.Sleep(50);
            }
            var watch = Stopwatch.StartNew();
            converter_.cancel = true;
            // A cancelled run must return a negative code within a second and leave no output
            // file.
            Assert.True(await run < 0);
            Assert.True(watch.ElapsedMilliseconds < 1000);
            Assert.False(File.Exists(gif));
        }

        [Fact]
        public void NothingIsWrittenWithoutInput() {
            string gif = Path.Combine(dir_, "empty.gif");
            Assert.True(converter_.startConvert(gif) < 0);
            Assert.False(File.Exists(gif));
        }
    }
}
