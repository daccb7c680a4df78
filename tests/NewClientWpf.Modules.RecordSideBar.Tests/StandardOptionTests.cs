using NewClientWpf.Modules.RecordSideBar.ViewModel;
using Xunit;

namespace NewClientWpf.Modules.RecordSideBar.Tests
{
    public class StandardOptionTests
    {
        [Fact]
        public void ConfirmHandsOnTheCheckedAlarmBitsThatTheJtSearchAndFtpTaskCarry()
        {
            // StandardOptionView and AlarmTypeView check rows by their label, the bit number;
            // ServerSearch and AddFtpTaskDevViewMode set bit i of the alarm flag for each i.
            var vm = new StandardOptionViewModel(null);
            StandardOptionViewModel confirmed = null;
            vm.OnConfirm += m => confirmed = m;

            vm.lsStandOption[0].IsChecked = true;
            vm.lsStandOption[3].IsChecked = true;
            vm.lsStandOption[63].IsChecked = true;
            vm.ConfirmCommand.Execute();

            Assert.Same(vm, confirmed);
            Assert.Equal(new[] { 0, 3, 63 }, vm.LsSlectAlermType);
            Assert.True(vm.AudioVideo_Checked && vm.AllBitStream_Checked && vm.AllStorage_Checked);

            vm.CheckAll = true;
            vm.ConfirmCommand.Execute();
            Assert.Equal(64, vm.LsSlectAlermType.Count);

            vm.CheckAll = false;
            vm.ConfirmCommand.Execute();
            Assert.Empty(vm.LsSlectAlermType);
        }
    }
}
