/// <summary>Receives the platform SDK's payment options.</summary>
public delegate void GPaymentOptionsCallbackDelegate(GPaymentOptionRetInfo info);
