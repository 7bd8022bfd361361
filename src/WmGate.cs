/// <summary>
/// Holds the gate error domain name and the gate-info callback interface; it cannot be constructed.
/// </summary>
public class WmGate
{
	public static string WM_ERR_DOMAIN_GATE = "WmGate";
    
    public interface WmRequestGateInfoCB
    {
        void onGateInfoReceived(WmError result, WmGateInfo gateInfo);
    }


	private WmGate()
	{

	}
    
}
