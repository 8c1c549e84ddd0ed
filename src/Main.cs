/*
 * Runs one cycle of a safety PLC program that turns safe inputs into three cascaded emergency-stop
 * zones and their safe outputs. __Main reads the static input fields, drives Zona_CS,
 * Zona_VnutroBunky and Zona_Laser in that order, and copies each result to a safe output, flags
 * and status outputs. Each later zone's input includes the state of the zones before it, so a drop
 * of Zona_CS removes the other zones in the same cycle. Three TON instances hold the Release flags
 * off until a zone or the external circuit has stayed on for __CONST_TIME_500. The timers and zone
 * blocks keep state between calls, so __Main must run every cycle on the same object.
 */
using SafetyCompanion;
using __Functions;
using __Datatypes;

public class Main
{
	[__FieldAttribute(FieldType.System, 0, 0, 0, false)]
	public static int __timer;
	[__FieldAttribute(FieldType.System, 0, 0, 0, false)]
	public static int __error;
	[__FieldAttribute(FieldType.SafeVariable, 0, 0, 3, false)]
	public static bool CS_Checker_Odblokovany;
	[__FieldAttribute(FieldType.SafeVariable, 0, 0, 2, false)]
	public static bool CS_Panel_Odblokovany;
	[__FieldAttribute(FieldType.SafeVariable, 0, 0, 4, false)]
	public static bool DvereBunky_Zamknute;
	[__FieldAttribute(FieldType.SafeVariable, 0, 4, 5, false)]
	public static bool Release_soExternyCS_KanalA;
	[__FieldAttribute(FieldType.SafeVariable, 0, 4, 6, false)]
	public static bool Release_soExternyCS_KanalB;
	[__FieldAttribute(FieldType.SafeVariable, 0, 4, 1, false)]
	public static bool Release_soZona_CS;
	[__FieldAttribute(FieldType.SafeVariable, 0, 4, 3, false)]
	public static bool Release_soZona_Laser;
	[__FieldAttribute(FieldType.SafeVariable, 0, 4, 2, false)]
	public static bool Release_soZona_VnutroBunky;
	[__FieldAttribute(FieldType.StandardInput, 0, 0, 1, false)]
	public static bool Reset_ZonyCS;
	[__FieldAttribute(FieldType.StandardInput, 0, 0, 2, false)]
	public static bool Reset_ZonyLaser;
	[__FieldAttribute(FieldType.StandardInput, 0, 0, 3, false)]
	public static bool Reset_ZonyVnutroBunky;
	[__FieldAttribute(FieldType.SafeVariable, 0, 0, 1, false)]
	public static bool SafetyPLC_Nabehlo;
	[__FieldAttribute(FieldType.SafeInput, 0, 17, 2, false)]
	public static bool siCS_Checker;
	[__FieldAttribute(FieldType.SafeInput, 0, 17, 1, false)]
	public static bool siCS_Panel;
	[__FieldAttribute(FieldType.SafeInput, 0, 61, 3, false)]
	public static bool siKrytLasera;
	[__FieldAttribute(FieldType.SafeInput, 0, 61, 2, false)]
	public static bool siStatorPodLaserom;
	[__FieldAttribute(FieldType.SafeInput, 0, 17, 3, false)]
	public static bool siVyblokovanieZamkov;
	[__FieldAttribute(FieldType.SafeInput, 0, 61, 1, false)]
	public static bool siZamky;
	[__FieldAttribute(FieldType.SafeVariable, 0, 0, 5, false)]
	public static bool SnimacKrytuLasera_Aktivny;
	[__FieldAttribute(FieldType.SafeVariable, 0, 0, 6, false)]
	public static bool SnimacStatorPodLaserom_Aktivny;
	[__FieldAttribute(FieldType.SafeOutput, 0, 12, 5, false)]
	public static bool soExternyCS_KanalA;
	[__FieldAttribute(FieldType.SafeOutput, 0, 12, 6, false)]
	public static bool soExternyCS_KanalB;
	[__FieldAttribute(FieldType.SafeOutput, 0, 12, 1, false)]
	public static bool soZona_CS;
	[__FieldAttribute(FieldType.SafeOutput, 0, 12, 3, false)]
	public static bool soZona_Laser;
	[__FieldAttribute(FieldType.SafeOutput, 0, 12, 2, false)]
	public static bool soZona_VnutroBunky;
	[__FieldAttribute(FieldType.StandardOutput, 0, 0, 0, false)]
	public static bool Status_ZamkyVyblokovane;
	[__FieldAttribute(FieldType.StandardOutput, 0, 0, 0, false)]
	public static bool Status_ZonaCS_Aktivna;
	[__FieldAttribute(FieldType.StandardOutput, 0, 0, 0, false)]
	public static bool Status_ZonaVnutroBunky_Aktivna;
	[__FieldAttribute(FieldType.StandardInput, 0, 0, 7, false)]
	public static bool TlakVzduchu_OK;
	[__FieldAttribute(FieldType.SafeVariable, 0, 0, 7, false)]
	public static bool VyblokovanieZamkov_Aktivne;
	[__FieldAttribute(FieldType.StandardInput, 0, 0, 8, false)]
	public static bool ZdvihZdvizky_SpatnaVezba;
	[__FieldAttribute(FieldType.SafeVariable, 0, 0, 8, false)]
	public static bool ZonaCS_Aktivna;
	[__FieldAttribute(FieldType.StandardInput, 0, 0, 4, false)]
	public static bool ZonaCS_SpatnaVezba;
	[__FieldAttribute(FieldType.SafeVariable, 0, 1, 1, false)]
	public static bool ZonaLaser_Aktivna;
	[__FieldAttribute(FieldType.StandardInput, 0, 0, 5, false)]
	public static bool ZonaLaser_SpatnaVezba;
	[__FieldAttribute(FieldType.SafeVariable, 0, 1, 2, false)]
	public static bool ZonaVnutroBunky_Aktivna;
	[__FieldAttribute(FieldType.StandardInput, 0, 0, 6, false)]
	public static bool ZonaVnutroBunky_SpatnaVezba;

	/// <summary>
	/// These are instance fields, not static ones. Their internal state, such as elapsed time and
	/// the reset latch, carries from one __Main call to the next.
	/// </summary>
	public TON CasRelease_soExternyCS;
	public TON CasRelease_soZona_CS;
	public TON CasRelease_soZona_Laser;
	public TON CasRelease_soZona_VnutroBunky;
	public SF_EmergencyStop_V1_00 Zona_CS;
	public SF_EmergencyStop_V1_00 Zona_Laser;
	public SF_EmergencyStop_V1_00 Zona_VnutroBunky;

	[__FieldAttribute(FieldType.Constant, 0, 0, 0, false)]
	public static bool __CONST_BOOL_0;
	[__FieldAttribute(FieldType.Constant, 1, 0, 0, false)]
	public static bool __CONST_BOOL_1;
	[__FieldAttribute(FieldType.Constant, 0, 0, 0, false)]
	public static bool __CONST_SAFEBOOL_0;
	[__FieldAttribute(FieldType.Constant, 1, 0, 0, false)]
	public static bool __CONST_SAFEBOOL_1;
	[__FieldAttribute(FieldType.Constant, 500, 0, 0, false)]
	public static int __CONST_TIME_500;

	/// <summary>
	/// Tento cyklicky POU riesi eStop a Ochranne vstupy pre zonovu bezpecnost
	/// </summary>
	public void __Main()
	{
		// Both operands are the constant true, so this flag is set on every cycle that reaches
		// __Main.
		Main.SafetyPLC_Nabehlo = __CONST_BOOL_1 & __CONST_BOOL_1;
	
		Main.Status_ZamkyVyblokovane = Main.siVyblokovanieZamkov;
		// The bypass input feeds the status output and the flag with no condition. Further down it
		// also counts as locked doors for Zona_VnutroBunky.
		Main.VyblokovanieZamkov_Aktivne = Main.Status_ZamkyVyblokovane;
	
		Main.CS_Panel_Odblokovany = Main.siCS_Panel;
		Main.CS_Checker_Odblokovany = Main.siCS_Checker;
	
		// Both external channels are on only while siCS_Panel and siCS_Checker are both true.
		// Channel B is copied from channel A, so the two never differ.
		Main.soExternyCS_KanalA = Main.CS_Panel_Odblokovany & Main.CS_Checker_Odblokovany;
		Main.soExternyCS_KanalB = Main.soExternyCS_KanalA;
	
	
		// --- E-STOP RIADICI OBVOD 1 -------------------------------------------------------
		// Enable, Output, Input signals, Auto start, Wait for restart, Reset button, Fault signal
		this.Zona_CS.Activate = __CONST_BOOL_1;
		this.Zona_CS.S_EStopIn = Main.soExternyCS_KanalA;
		// S_StartReset and S_AutoReset are both false, so the block does not release on its own at
		// startup or after a trip. S_EStopOut stays false until Reset is given while S_EStopIn is
		// true.
		this.Zona_CS.S_StartReset = __CONST_SAFEBOOL_0;
		this.Zona_CS.S_AutoReset = __CONST_SAFEBOOL_0;
		// Reset reaches Zona_CS only when the reset input and all four feedback inputs are true at
		// once. For example, with ZonaLaser_SpatnaVezba false, pressing the reset has no effect.
		this.Zona_CS.Reset = Main.Reset_ZonyCS & Main.ZdvihZdvizky_SpatnaVezba & Main.ZonaCS_SpatnaVezba & Main.ZonaLaser_SpatnaVezba & Main.ZonaVnutroBunky_SpatnaVezba;
		this.Zona_CS.__SF_EmergencyStop_V1_00();
	
		// S_EStopOut goes to three places: the safe output, the status output, and the flag that
		// drives the timer and the downstream zones.
		Main.soZona_CS = Zona_CS.S_EStopOut;
		Main.Status_ZonaCS_Aktivna = Zona_CS.S_EStopOut;
		Main.ZonaCS_Aktivna = Zona_CS.S_EStopOut;
	
		// --- RELATIVITA ---
		this.CasRelease_soZona_CS.IN = Main.ZonaCS_Aktivna;
		// TON sets Q only after IN has stayed true for PT without a break, and clears Q as soon as
		// IN falls. Release_soZona_CS therefore lags a rising zone by the delay but follows a
		// falling zone in the same cycle.
		this.CasRelease_soZona_CS.PT = __CONST_TIME_500;
		this.CasRelease_soZona_CS.__TON();
		Main.Release_soZona_CS = this.CasRelease_soZona_CS.Q;
	
		// This timer watches external channel A directly, not the zone output. Its release can
		// therefore be on while Zona_CS is still waiting for a reset.
		this.CasRelease_soExternyCS.IN = Main.soExternyCS_KanalA;
		this.CasRelease_soExternyCS.PT = __CONST_TIME_500;
		this.CasRelease_soExternyCS.__TON();
		Main.Release_soExternyCS_KanalA = this.CasRelease_soExternyCS.Q;
		Main.Release_soExternyCS_KanalB = this.CasRelease_soExternyCS.Q;
	
	
		// --- E-STOP RIADICI OBVOD 2 -------------------------------------------------------
		// Enable, Output, Input signals, Auto start, Wait for restart, Reset button, Fault signal
		Main.DvereBunky_Zamknute = Main.siZamky | Main.Status_ZamkyVyblokovane;
	
		this.Zona_VnutroBunky.Activate = __CONST_BOOL_1;
		// The zone needs locked doors, or the bypass, together with Zona_CS being active in this
		// same cycle. Placing this block above Zona_CS would make it read the previous cycle's
		// value.
		this.Zona_VnutroBunky.S_EStopIn = Main.DvereBunky_Zamknute & Main.Status_ZonaCS_Aktivna;
		this.Zona_VnutroBunky.S_StartReset = __CONST_SAFEBOOL_0;
		this.Zona_VnutroBunky.S_AutoReset = __CONST_SAFEBOOL_0;
		// Only the zone's own reset input is used here, unlike Zona_CS, which also requires the
		// feedback inputs.
		this.Zona_VnutroBunky.Reset = Main.Reset_ZonyVnutroBunky;
		this.Zona_VnutroBunky.__SF_EmergencyStop_V1_00();
	
		Main.soZona_VnutroBunky = Zona_VnutroBunky.S_EStopOut;
		Main.Status_ZonaVnutroBunky_Aktivna = Zona_VnutroBunky.S_EStopOut;
		Main.ZonaVnutroBunky_Aktivna = Zona_VnutroBunky.S_EStopOut;
	
		// --- RELATIVITA ---
		this.CasRelease_soZona_VnutroBunky.IN = Main.ZonaVnutroBunky_Aktivna;
		this.CasRelease_soZona_VnutroBunky.PT = __CONST_TIME_500;
		this.CasRelease_soZona_VnutroBunky.__TON();
		Main.Release_soZona_VnutroBunky = this.CasRelease_soZona_VnutroBunky.Q;
	
	
		// --- E-STOP RIADICI OBVOD 3 --------------------------------------------------------------
		// Enable, Output, Input signals, Auto start, Wait for restart, Reset button, Fault signal
		Main.SnimacStatorPodLaserom_Aktivny = Main.siStatorPodLaserom;
		Main.SnimacKrytuLasera_Aktivny = Main.siKrytLasera;
	
		this.Zona_Laser.Activate = __CONST_BOOL_1;
		// All four terms must be true: both sensor inputs and both upstream zones. A trip in
		// either earlier zone therefore also drops Zona_Laser.
		this.Zona_Laser.S_EStopIn = Main.SnimacStatorPodLaserom_Aktivny & Main.SnimacKrytuLasera_Aktivny & Main.Status_ZonaCS_Aktivna & Main.Status_ZonaVnutroBunky_Aktivna;
		this.Zona_Laser.S_StartReset = __CONST_SAFEBOOL_0;
		this.Zona_Laser.S_AutoReset = __CONST_SAFEBOOL_0;
		this.Zona_Laser.Reset = Main.Reset_ZonyLaser;
		this.Zona_Laser.__SF_EmergencyStop_V1_00();
	
		// Unlike the other two zones, Zona_Laser writes no status output.
		Main.soZona_Laser = Zona_Laser.S_EStopOut;
		Main.ZonaLaser_Aktivna = Zona_Laser.S_EStopOut;
	
		// --- RELATIVITA ---
		this.CasRelease_soZona_Laser.IN = Main.ZonaLaser_Aktivna;
		this.CasRelease_soZona_Laser.PT = __CONST_TIME_500;
		this.CasRelease_soZona_Laser.__TON();
		Main.Release_soZona_Laser = this.CasRelease_soZona_Laser.Q;
	}
}
