/*
 * Maps the game's internal achievement keys to the ids used when reporting them. It does this
 * through two fixed switch tables that share the same 25 keys and return an empty string for any
 * unknown key. Get is the public entry point and reads only the GetPrivetor table. GetDrarera
 * holds a parallel table whose ids differ only in the first seven entries. All members are static
 * and keep no state, so they can be called from anywhere in any order.
 */
using System;

/// <summary>
///	Manages the achievements for the game as a static class.
/// </summary>
public class AchievementManager
{
	/// <summary>
	/// Returns ids from the GetPrivetor table only; GetDrarera is not used here.
	/// </summary>
	public static string Get( string achi )
	{
		// Callers that check the result should treat String.Empty as no matching achievement,
		// since that is what the table returns on a miss.
		return GetPrivetor( achi );
	}
	
	/// <summary>
	/// Second lookup table with the same keys as GetPrivetor; Get never reaches it, so changing ids
	/// here does not change what Get returns.
	/// </summary>
	public static string GetDrarera( string achi )
	{
		// Matching is exact and case-sensitive; a null key matches no case and falls through to
		// the default.
		switch( achi )
		{
			// The first seven ids here differ from those in GetPrivetor; from
			// achievement_sneaky_bomb onward both tables return the same ids.
			case "achievement_new_victor"					: return "ACHIEVEMENT_ID_PLACEHOLDER_A01";
			case "achievement_100_bullets"					: return "ACHIEVEMENT_ID_PLACEHOLDER_A02";
			case "achievement_200_bullets"					: return "ACHIEVEMENT_ID_PLACEHOLDER_A03";
			case "achievement_300_bullets"					: return "ACHIEVEMENT_ID_PLACEHOLDER_A04";
			case "achievement_never_enough"					: return "ACHIEVEMENT_ID_PLACEHOLDER_A05";
			case "achievement_no_need_for_missile"			: return "ACHIEVEMENT_ID_PLACEHOLDER_A06";
			case "achievement_death_missile"				: return "ACHIEVEMENT_ID_PLACEHOLDER_A07";
			case "achievement_sneaky_bomb"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B08";
			case "achievement_right_to_the_heart"			: return "ACHIEVEMENT_ID_PLACEHOLDER_B09";
			case "achievement_wing_destroyer"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B10";
			case "achievement_not_the_fuselage"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B11";
			case "achievement_not_the_wings"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B12";
			case "achievement_beat_the_bully"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B13";
			case "achievement_heavy_damage"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B14";
			case "achievement_wings_only"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B15";
			case "achievement_fuselage_only"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B16";
			case "achievement_wing_50"						: return "ACHIEVEMENT_ID_PLACEHOLDER_B17";
			case "achievement_wing_100"						: return "ACHIEVEMENT_ID_PLACEHOLDER_B18";
			case "achievement_wing_150"						: return "ACHIEVEMENT_ID_PLACEHOLDER_B19";
			case "achievement_fuselage_50"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B20";
			case "achievement_fuselage_100"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B21";
			case "achievement_fuselage_150"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B22";
			case "achievement_missile_1"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B23";
			case "achievement_missile_2"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B24";
			case "achievement_missile_3"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B25";
			// Unknown, misspelled or null keys all end here, so a typo in a caller shows up as an
			// empty id rather than an exception.
			default                                         : return String.Empty;
		}
	}
	
	/// <summary>
	/// Same keys as GetDrarera; any key added to one table should be added to the other, or Get
	/// returns an empty string for it.
	/// </summary>
	public static string GetPrivetor( string achi )
	{
		// Uses the same exact matching as GetDrarera: "achievement_wing_50" returns the B17 id,
		// while "Achievement_Wing_50" returns String.Empty.
		switch( achi )
		{
			case "achievement_new_victor"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B01";
			case "achievement_100_bullets"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B02";
			case "achievement_200_bullets"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B03";
			case "achievement_300_bullets"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B04";
			case "achievement_never_enough"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B05";
			case "achievement_no_need_for_missile"			: return "ACHIEVEMENT_ID_PLACEHOLDER_B06";
			case "achievement_death_missile"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B07";
			case "achievement_sneaky_bomb"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B08";
			case "achievement_right_to_the_heart"			: return "ACHIEVEMENT_ID_PLACEHOLDER_B09";
			case "achievement_wing_destroyer"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B10";
			case "achievement_not_the_fuselage"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B11";
			case "achievement_not_the_wings"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B12";
			case "achievement_beat_the_bully"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B13";
			case "achievement_heavy_damage"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B14";
			case "achievement_wings_only"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B15";
			case "achievement_fuselage_only"				: return "ACHIEVEMENT_ID_PLACEHOLDER_B16";
			case "achievement_wing_50"						: return "ACHIEVEMENT_ID_PLACEHOLDER_B17";
			case "achievement_wing_100"						: return "ACHIEVEMENT_ID_PLACEHOLDER_B18";
			case "achievement_wing_150"						: return "ACHIEVEMENT_ID_PLACEHOLDER_B19";
			case "achievement_fuselage_50"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B20";
			case "achievement_fuselage_100"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B21";
			case "achievement_fuselage_150"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B22";
			case "achievement_missile_1"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B23";
			case "achievement_missile_2"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B24";
			case "achievement_missile_3"					: return "ACHIEVEMENT_ID_PLACEHOLDER_B25";
			// An empty result is the only sign of a miss; no exception is thrown.
			default                                         : return String.Empty;
		}
	}
	
}
