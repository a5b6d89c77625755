using SmartSwitchApp.Core.Models;
using SmartSwitchApp.Core.Models.Device;
using SmartSwitchApp.Core.Services;
using Xunit;

namespace SmartSwitchAppCore.Tests;

public class DeviceTests
{
    [Fact]
    public void PluggedPhoneGetsReadyWithItsProfileAndMemory()
    {
        var stub = new Stub();
        stub.Write("phone/images/Camera/a.jpg", "12345");
        var device = new DeviceManager();
        var ready = new TaskCompletionSource<DeviceInfo>();
        var allReady = new TaskCompletionSource<bool>();
        device.OnDeviceReadyEvent = info => ready.TrySetResult(info);
        device.OnDeviceAllReadyEvent = () => allReady.TrySetResult(true);

        device.InitDeviceManager();

        Assert.Equal("SM-T100", Stub.Wait(ready).ModelName);
        Stub.Wait(allReady);
        Assert.Equal(DeviceEvent.AllReady, device.GetDeviceStatus());
        Assert.Equal("Galaxy T", device.GetDeviceName());
        Assert.Equal("T100XXU", device.GetProductCode());
        var memory = device.GetDeviceMemoryInfo();
        Assert.Equal(128UL << 30, memory.MemoryInternalToTal);
        var used = (ulong)new FileInfo(stub.Path("phone/device.txt")).Length + 5;
        Assert.Equal((128UL << 30) - used, memory.InternalFreeSize);
        device.StopDeviceManager();
    }

    [Theory]
    [InlineData(DeviceEvent.ALLLocked, DeviceEvent.Locked, false)]
    [InlineData(DeviceEvent.ErrorKNOXMode, DeviceEvent.ErrorKNOXMode, false)]
    [InlineData(DeviceEvent.ErrorDriverNotFound, DeviceEvent.ErrorDriverNotFound, true)]
    public void PhoneThatCannotConnectReportsWhy(DeviceEvent reported, DeviceEvent raised, bool isException)
    {
        new Stub($"ModelName=SM-T100\nStatus={(int)reported}\n");
        var device = new DeviceManager();
        var error = new TaskCompletionSource<DeviceEvent>();
        var exception = new TaskCompletionSource<DeviceEvent>();
        device.OnDeviceConnectingErrorEvent = e => error.TrySetResult(e);
        device.OnDeviceConnectionExceptionEvent = e => exception.TrySetResult(e);

        device.InitDeviceManager();

        Assert.Equal(raised, Stub.Wait(isException ? exception : error));
        device.StopDeviceManager();
    }

    [Fact]
    public void EventNoCaseHandlesRaisesNothing()
    {
        new Stub($"ModelName=SM-T100\nStatus={(int)DeviceEvent.SSM_CSC_MISMATCHED}\n");
        var device = new DeviceManager();
        var connecting = new TaskCompletionSource<bool>();
        var raised = new List<DeviceEvent>();
        device.OnDeviceConnectingEvent = () => connecting.TrySetResult(true);
        device.OnDeviceConnectingErrorEvent = raised.Add;
        device.OnDeviceConnectionExceptionEvent = raised.Add;
        device.OnDeviceAllReadyEvent = () => raised.Add(DeviceEvent.AllReady);

        device.InitDeviceManager();
        Stub.Wait(connecting);
        SpinWait.SpinUntil(() => device.GetDeviceStatus() == DeviceEvent.SSM_CSC_MISMATCHED, 5000);
        Thread.Sleep(100);

        Assert.Equal(DeviceEvent.SSM_CSC_MISMATCHED, device.GetDeviceStatus());
        Assert.Empty(raised);
        device.StopDeviceManager();
    }

    [Fact]
    public void NoPhoneIsDisconnectedAndReconnectFindsItOnceItIsPlugged()
    {
        var stub = new Stub(deviceText: null);
        var device = new DeviceManager();
        var disconnected = new TaskCompletionSource<bool>();
        var allReady = new TaskCompletionSource<bool>();
        device.OnDeviceDisconnectedEvent = () => disconnected.TrySetResult(true);
        device.OnDeviceAllReadyEvent = () => allReady.TrySetResult(true);

        device.InitDeviceManager();
        Stub.Wait(disconnected);
        stub.Write("phone/device.txt", "ModelName=SM-T200\n");
        device.ReconnectDevice();

        Stub.Wait(allReady);
        Assert.Equal("SM-T200", device.DeviceInfo.ModelName);
        device.StopDeviceManager();
    }
}
