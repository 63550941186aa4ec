/*
 * Static state shared across scripts and scenes: the task point total with its per-year counters,
 * the popup flag, the region codes and the number format strings used by the UI.
 */
using UnityEngine;

public static class GlobalParameters{
	public static int TasksPoints = 0;
	public static short sLevel;
	public static bool IsPopup;
	public static int SpecialBuildingsNo;
	public static int UpgradesBuildingsNo;
	public static int SolvedAlertsNo;

	public const string NorthRegion = "N";
	public const string SouthRegion = "S";
	public const string WestRegion = "W";
	public const string EastRegion = "E";

	//Much needed constants. Most of these are .Net compatible format strings
	public const string EURO_SYMBOL = "€";

	/// <summary>
	/// The escaped percent sign is literal, so no ×100 is applied: 12.5 formats as "12.50 %".
	/// </summary>
	public const string PERCENTAGE_FORMAT = "##0.00 \\%";
	
	public const string MONEY_AMOUNT_MILLION_FORMAT_NoDecimals = "0,, M";
	public const string GENERIC_NUMBER_FORMAT = "#,##0";
	public const string MONEY_AMOUNT_TWO_DECIMALS = "#,0.##";
	public const string FULL_MONEY_AMOUNT_TWO_DECIMALS = "#,0,,.## M";
}
