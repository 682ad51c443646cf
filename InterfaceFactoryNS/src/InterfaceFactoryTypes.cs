/*
 * Holds the enums and delegates used for messages between the device layer and its clients:
 * message and payload kinds, sampling callbacks, update codes and status reports.
 */
namespace InterfaceFactoryNS
{
	public enum CallBackType { DataReceivedE, SamplingStartedE, SamplingStopedE, SamplingAbortedE };

	public enum ClassId { NotSetE, EveryOneE, ManagementLayerE, PowerLabMessageE, ChartViewE, DataPadE, FileActionE, ClockClass };

	/// <summary>
	/// Each callback gets a CallBackType together with DataReceivedEventArgs, so one handler can
	/// serve data, start, stop and abort.
	/// </summary>
	public delegate void DataReceived_CallBack(CallBackType type, DataReceivedEventArgs data);

	public enum Delegates_Status { Start, Working, End_NoError, Error };

	public enum ECorderState { ECorderReady, EcorderError };

	public enum RalvivoThreadsV2 { MainThread, CurrentThread };

	/// <summary>
	/// S_OK is fixed at 0 and S_ERROR at -1, so casting either one to int gives those values.
	/// </summary>
	public enum Error { S_OK = 0, S_ERROR = -1 };

	public enum MessageId
	{
		NotSetE,
		DataRecevicedE,
		RecordIdChangedE,
		NewRecordAddE,
		SamplingStartedE,
		SamplingStopedE,
		StartFirstSampleingE,
		EndAllSamplingE,
		SamplingAbortedE,
		GraphInvalidE,
		SelectionChangedE,
		DeviceReadyE,
		SettingsChangedE,
		FileLoaded,
		DeviceInfoE,
		DeviceChangedE,
		WaitingForTriggerE,
		TriggerEventE,
		AddCommentE,
		MarkerMovedE,
		ChannelCountChangedE,
		Macro,
		SelectionChangedUser,
		SamplingToLate
	};

	public enum PayLoadType { None, StringE, Selection, RecordChannel, ECorderState, Int32E };

	public enum PowerLabUpdateEvent { PowerLabNotFound, PowerLabSetUpDoneE, PowerLabStartUpInfo, PowerLabEnablerDetails, PowerLabStatus };

	/// <summary>
	/// When called with no argument, this delegate reports UpdateCodes.SettingHaveChanged by
	/// default, and the handler answers with an UpdateReturnCodes.
	/// </summary>
	public delegate UpdateReturnCodes SettingHaveChanged(UpdateCodes updateCodes = UpdateCodes.SettingHaveChanged);

	public enum UpdateCodes { SettingHaveChanged, RealTimeSettingsChanged, StopSampling, StartSampling, InputAmpSettingChanged, ForceStartStop };

	public enum UpdateReturnCodes { WasSampling, WasNotSampling, RealTimeSettingsUpdated, Offline };

	public delegate bool UpdateStatusD(Delegates_Status status, int percent);
}
