/// <summary>
/// Holds the service status enum. UNKNOWN comes first, so it is the default value and the fallback
/// of convertStringToServiceStatus.
/// </summary>
public sealed class WmGateTypes {
    public WmGateTypes() { }

    /**
     * 게임 서비스 상태.
     */
    public enum WmGateServiceStatus {
        WM_GATE_SERVICE_UNKNOWN, WM_GATE_SERVICE_PREPARE, WM_GATE_SERVICE_TEST, WM_GATE_SERVICE_SERVICE,
        WM_GATE_SERVICE_UPGRADE_RECOMMEND, WM_GATE_SERVICE_UPGRADE_ESSENTIAL, WM_GATE_SERVICE_FINISHED
    }
}
