using System.Linq;
using NewClientWpf.Modules.Device.ViewModel;
using Xunit;

namespace NewClientWpf.Modules.Device.Tests
{
    /// <summary>
    /// The motion detection grid and the device's nine mask words: checking a cell sets its bit,
    /// and a bit read from the device checks its cell.
    /// </summary>
    public class MotionMaskTests
    {
        [Fact]
        public void EachGridCellIsOneBitOfTheMaskAndTheDevicesBitChecksThatCell()
        {
            var cells = MotionDetectionViewModel.GridColumns * MotionDetectionViewModel.GridRows;
            for (var cell = 1; cell <= cells; cell++)
            {
                var mask = new int[9];
                var word = MotionDetectionViewModel.GridCellWord(cell, out var bit);
                mask[word] = 1 << bit;

                // Row r is mask word r + 1, column c its bit c.
                Assert.Equal((cell - 1) / 11 + 1, word);
                Assert.Equal((cell - 1) % 11, bit);
                Assert.Equal(new[] { cell }, Enumerable.Range(1, cells).Where(c => MotionDetectionViewModel.IsGridCellSet(mask, c)));
            }
        }
    }
}
