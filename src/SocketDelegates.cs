/// <summary>
/// Callback types: DataReceiver receives an NDataPack, SocketEventHandler takes nothing.
/// </summary>
public delegate void DataReceiver(NDataPack data);

public delegate void SocketEventHandler();
