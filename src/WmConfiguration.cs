/*
 * Holds the start-up settings passed to WmCore.start: server zone, game code, game version, domain
 * and market code. WmCore reads these getters to fill the start request's params. A separate
 * string-keyed map holds any extra settings.
 */
using System.Collections.Generic;

public class WmConfiguration
{
    private readonly WmCommonTypes.WmPrivetorServerZone serverZone;
    private readonly string gameCode;
    private readonly string gameVersion;
    private readonly string domain;
    private readonly string marketCode;
    /// <summary>
    /// Values are stored as object, so callers must cast what getConfiguration returns.
    /// </summary>
    private Dictionary<string, object> extraConfigurations = new Dictionary<string, object>();

	public WmConfiguration(WmCommonTypes.WmPrivetorServerZone serverZone, string gameCode, string gameVersion, string domain, string marketCode)
    {
        this.serverZone = serverZone;
        this.gameCode = gameCode;
        this.gameVersion = gameVersion;
        this.domain = domain;
        this.marketCode = marketCode;
	}

	public WmCommonTypes.WmPrivetorServerZone getServerZone() {
        return serverZone;
	}

	public string getGameCode() {
        return gameCode;
	}

	public string getGameVersion() {
        return gameVersion;
	}

	public string getDomain() {
        return domain;
	}

	public string getMarketCode() {
        return marketCode;
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if the key is already present, so each key can be
	/// put only once.
	/// </summary>
	public void putConfiguration(string key, object objectValue) {
        this.extraConfigurations.Add(key, objectValue);
	}

	/// <summary>
	/// The indexer throws KeyNotFoundException for a key that was never put.
	/// </summary>
	public object getConfiguration(string key) {
        return this.extraConfigurations[key];
	}

	public string toString() {
        return "WmConfiguration [serverZone=" + serverZone + ", gameCode=" + gameCode
                + ", gameVersion=" + gameVersion + ", domain=" + domain + ", marketCode=" + marketCode + ", extraConfigurations="
                + this.extraConfigurations + "]";
	}
}
