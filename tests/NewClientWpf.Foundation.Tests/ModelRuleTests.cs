using System.Collections.Generic;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.Enums;
using NewClientWpf.Model.Events.PayloadEvents;
using Xunit;

public class ModelRuleTests
{
    [Fact]
    public void ChangeIsNotifiedOnceAndOnlyForANewValue()
    {
        var model = new KeyValueModel();
        var changed = new List<string>();
        model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

        model.Value = "1";
        model.Value = "1";
        model.Name = "one";

        Assert.Equal(new[] { "Value", "Name" }, changed);
    }

    [Fact]
    public void RecordCommandsReachThePlayerUnderItsCodes()
    {
        // The record screens publish DataEventEnum/PlayDataEnum; the player reads DataModule/DataCode.
        Assert.Equal((int)DataModule.RecordPlay, (int)DataEventEnum.Play);
        Assert.Equal((int)DataModule.RecordInfo, (int)DataEventEnum.RecordList);
        Assert.Equal((int)DataCode.RecordInfoOpenFile, (int)RecordListDataEnum.RecordListItemDoubleClickEvent);
        Assert.Equal((int)DataCode.RecordSyncPlay, (int)PlayDataEnum.SyncPlay);
        Assert.Equal((int)DataCode.RecordPlayPause, (int)PlayDataEnum.ControlPause);
        Assert.Equal((int)DataCode.RecordPlayStart, (int)PlayDataEnum.ControlContinue);
        Assert.Equal((int)DataCode.Snapshot, (int)PlayDataEnum.Capture);
        Assert.Equal((int)DataCode.IFramePlay, (int)PlayDataEnum.IFrameNone);
        Assert.Equal((int)DataCode.NotIFramePlay, (int)PlayDataEnum.IFrameAll);
        Assert.Equal((int)DataCode.RecordPlayStop, (int)PlayDataEnum.PlayStatus);
    }

    [Fact]
    public void JtMenuItemsOpenTheWindowOfTheirCase()
    {
        // The device tree menus publish one set of names, the window switch tests another.
        Assert.Equal(Jt808MenuEnum.InformationService_EventSetting, Jt808MenuEnum.SettingEvent);
        Assert.Equal(Jt808MenuEnum.SystemManagement_UpdateAreasAndLines, Jt808MenuEnum.SetAreaLine);
        Assert.Equal(Jt808MenuEnum.DrivingInformationCollectionStandard, Jt808MenuEnum.AvTravelDataDownload);
        Assert.Equal(Jt808MenuEnum.BlackListManage, Jt808MenuEnum.SetBackList);
        Assert.NotEqual(Jt808MenuEnum.DrivingInformationCollection, Jt808MenuEnum.DrivingInformationCollectionStandard);
    }
}
