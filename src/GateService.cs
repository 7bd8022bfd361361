/// <summary>
/// Maps a service-status string from a gate response onto WmGateServiceStatus.
/// WmGateClient.getStatus feeds its clientStatus value through it, and WmGateGameDomain does the
/// same with its serviceStatus value.
/// </summary>
public class GateService {
    public GateService() { }

    /// <summary>
    /// Matches when the input is a substring of a keyword, ignoring case, with keywords tried in
    /// the order below so the first hit wins. For example, "serv" gives SERVICE, "e" gives SERVICE,
    /// "upgrade" gives UPGRADE_RECOMMEND before the essential keyword is tried, and an empty string
    /// gives SERVICE. Text longer than every keyword, such as "services", matches nothing and gives
    /// UNKNOWN, and a null input throws.
    /// </summary>
    public static WmGateTypes.WmGateServiceStatus convertStringToServiceStatus(string service)
    {
        string prepare = "Prepare";
        string service_str = "service";
        string finish = "finish";
        string test = "test";
        string upgradeRecommend = "upgraderecommend";
        string upgradeNeed = "upgradeneed";

        /* 서비스 - 3 */
        if (service_str.ToLower().Contains(service.ToLower()) == true)
        {
            return WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_SERVICE;
        }
        /* 준비 - 1 */
        else if (prepare.ToLower().Contains(service.ToLower()) == true)
        {
            return WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_PREPARE;
        }
        /* 종료 - 6 */
        else if (finish.ToLower().Contains(service.ToLower()) == true)
        {
            return WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_FINISHED;
        }
        /* 테스트 - 2 */
        else if (test.ToLower().Contains(service.ToLower()) == true)
        {
            return WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_TEST;
        }
        /* 업그레이드 권장 - 4 */
        else if (upgradeRecommend.ToLower().Contains(service.ToLower()) == true)
        {
            return WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_UPGRADE_RECOMMEND;
        }
        /* 업그레이드 필수 - 5 */
        else if (upgradeNeed.ToLower().Contains(service.ToLower()) == true)
        {
            return WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_UPGRADE_ESSENTIAL;
        }
        /* others - 0 */
        else
        {
            return WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_UNKNOWN;
        }
    }
}
