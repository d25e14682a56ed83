/// <summary>Told a packet a connection has received.</summary>
public delegate void RecvNotify(byte[] buffer, int length);
