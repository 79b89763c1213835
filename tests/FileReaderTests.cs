/*
 * Checks FileReader.Read on a temporary file, using ',' as separator and '.' as decimal point:
 * each nonblank line gives one entry of values and a mode letter.
 */
using System;
using System.IO;
using BrareVel;
using Xunit;

namespace BrareVel.Tests
{
    public class FileReaderTests
    {
        [Fact]
        public void ReadParsesValuesAndModeLettersAndRefusesAnUnknownMode()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The blank line is skipped, so two entries come back, and the lowercase "r" is
                // expected as 'R'.
                File.WriteAllText(path, "1.5,2,S\n\n3,4,r\n");
                var data = new FileReader().Read(path, ',', '.');

                Assert.Equal(2, data.Count);
                Assert.Equal(new[] { 1.5, 2.0 }, data[0].channelBuffer);
                Assert.Equal('S', data[0].mode);
                Assert.Equal(new[] { 3.0, 4.0 }, data[1].channelBuffer);
                Assert.Equal('R', data[1].mode);

                File.WriteAllText(path, "1,2,X\n");
                Assert.Throws<ArgumentException>(() => new FileReader().Read(path, ',', '.'));
                File.WriteAllText(path, "5,6,S\n");
                Assert.Single(new FileReader().Read(path, ',', '.'));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
