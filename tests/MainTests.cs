/*
 * xUnit tests that drive Main through Controller. Each test calls Controller.Start, which rewrites
 * Main's static fields from their attribute initial values, so earlier tests leave nothing behind
 * in those fields. The test then sets input fields directly, advances time with Controller.Cycle
 * and asserts on output fields. Press gives a reset input a one-cycle pulse. The last test feeds
 * Controller.Main a scripted console instead.
 */
using System;
using System.IO;
using SafetyCompanion;
using Xunit;

public class MainTests
{
	/// <summary>
	/// Turns on the inputs the zone tests rely on without running a cycle, so the first Cycle
	/// already sees all of them and each test only switches off the one it checks.
	/// </summary>
	private static Main StartWithInputsOn()
	{
		Main main = Controller.Start();
		Main.siCS_Panel = true;
		Main.siCS_Checker = true;
		Main.siZamky = true;
		Main.siStatorPodLaserom = true;
		Main.siKrytLasera = true;
		Main.ZdvihZdvizky_SpatnaVezba = true;
		Main.ZonaCS_SpatnaVezba = true;
		Main.ZonaLaser_SpatnaVezba = true;
		Main.ZonaVnutroBunky_SpatnaVezba = true;
		return main;
	}

	/// <summary>
	/// Taking the field by ref lets one helper pulse any reset input. Each press gives a single
	/// low-to-high edge and leaves the input low, so the next press is a new edge.
	/// </summary>
	private static void Press(Main main, ref bool reset)
	{
		reset = true;
		Controller.Cycle(main, 10);
		reset = false;
		Controller.Cycle(main, 10);
	}

	[Fact]
	public void ExternalChannelsFollowPanelAndCheckerAndReleaseAfter500ms()
	{
		Main main = Controller.Start();
		// A 0 ms cycle runs the logic without moving the timer.
		Controller.Cycle(main, 0);
		Assert.True(Main.SafetyPLC_Nabehlo);
		Assert.False(Main.soExternyCS_KanalA);
		Main.siCS_Panel = true;
		Main.siCS_Checker = true;
		Controller.Cycle(main, 0);
		Assert.True(Main.soExternyCS_KanalA);
		Assert.True(Main.soExternyCS_KanalB);
		// Splitting 500 ms into 499 + 1 pins the release to exactly 500 ms, not a millisecond
		// earlier.
		Controller.Cycle(main, 499);
		Assert.False(Main.Release_soExternyCS_KanalA);
		Controller.Cycle(main, 1);
		Assert.True(Main.Release_soExternyCS_KanalA);
		Assert.True(Main.Release_soExternyCS_KanalB);
		Main.siCS_Checker = false;
		Controller.Cycle(main, 10);
		Assert.False(Main.soExternyCS_KanalA);
		Assert.False(Main.soExternyCS_KanalB);
		Assert.False(Main.Release_soExternyCS_KanalA);
		// Only 10 ms pass after the checker returns, far short of 500, so the release staying off
		// shows the delay starts again.
		Main.siCS_Checker = true;
		Controller.Cycle(main, 10);
		Assert.False(Main.Release_soExternyCS_KanalA);
	}

	[Fact]
	public void Zone1NeedsResetWithAllFeedbackAndAfterEveryStop()
	{
		Main main = StartWithInputsOn();
		Controller.Cycle(main, 0);
		Assert.False(Main.soZona_CS);
		// With one feedback input off, a press must not release the zone.
		Main.ZonaLaser_SpatnaVezba = false;
		Press(main, ref Main.Reset_ZonyCS);
		Assert.False(Main.soZona_CS);
		Main.ZonaLaser_SpatnaVezba = true;
		Press(main, ref Main.Reset_ZonyCS);
		Assert.True(Main.soZona_CS);
		Assert.True(Main.Status_ZonaCS_Aktivna);
		Main.siCS_Checker = false;
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_CS);
		// Restoring the input is not enough, and only a fresh press brings the zone back.
		Main.siCS_Checker = true;
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_CS);
		Press(main, ref Main.Reset_ZonyCS);
		Assert.True(Main.soZona_CS);
	}

	[Fact]
	public void Zone2NeedsZone1AndLocksOrOverride()
	{
		Main main = StartWithInputsOn();
		Press(main, ref Main.Reset_ZonyVnutroBunky);
		Assert.False(Main.soZona_VnutroBunky);
		Press(main, ref Main.Reset_ZonyCS);
		Press(main, ref Main.Reset_ZonyVnutroBunky);
		Assert.True(Main.soZona_VnutroBunky);
		Main.siZamky = false;
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_VnutroBunky);
		Press(main, ref Main.Reset_ZonyVnutroBunky);
		Assert.False(Main.soZona_VnutroBunky);
		// The override is set while siZamky is still off, so it alone lets the press succeed.
		Main.siVyblokovanieZamkov = true;
		Press(main, ref Main.Reset_ZonyVnutroBunky);
		Assert.True(Main.Status_ZamkyVyblokovane);
		Assert.True(Main.soZona_VnutroBunky);
		Main.siCS_Panel = false;
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_CS);
		Assert.False(Main.soZona_VnutroBunky);
	}

	[Fact]
	public void Zone3NeedsSensorsAndZones1And2()
	{
		Main main = StartWithInputsOn();
		Press(main, ref Main.Reset_ZonyLaser);
		Assert.False(Main.soZona_Laser);
		Press(main, ref Main.Reset_ZonyCS);
		Press(main, ref Main.Reset_ZonyVnutroBunky);
		Press(main, ref Main.Reset_ZonyLaser);
		Assert.True(Main.soZona_Laser);
		Main.siStatorPodLaserom = false;
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_Laser);
		Main.siStatorPodLaserom = true;
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_Laser);
		Press(main, ref Main.Reset_ZonyLaser);
		Assert.True(Main.soZona_Laser);
		// Dropping siZamky takes soZona_VnutroBunky and, with it, soZona_Laser.
		Main.siZamky = false;
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_VnutroBunky);
		Assert.False(Main.soZona_Laser);
	}

	[Fact]
	public void ZoneReleasesComeOn500msAfterTheirZoneAndDropWithIt()
	{
		Main main = StartWithInputsOn();
		// The resets stay low in the first cycle so that raising them next cycle is a rising edge.
		Controller.Cycle(main, 0);
		Main.Reset_ZonyCS = true;
		Main.Reset_ZonyVnutroBunky = true;
		Main.Reset_ZonyLaser = true;
		// All three resets rise in one cycle, and soZona_Laser is expected on after it, so one
		// cycle must carry the chain through all three zones.
		Controller.Cycle(main, 0);
		Assert.True(Main.soZona_Laser);
		Controller.Cycle(main, 499);
		Assert.False(Main.Release_soZona_CS);
		Assert.False(Main.Release_soZona_VnutroBunky);
		Assert.False(Main.Release_soZona_Laser);
		Controller.Cycle(main, 1);
		Assert.True(Main.Release_soZona_CS);
		Assert.True(Main.Release_soZona_VnutroBunky);
		Assert.True(Main.Release_soZona_Laser);
		Main.siCS_Panel = false;
		Controller.Cycle(main, 10);
		Assert.False(Main.Release_soZona_CS);
		Assert.False(Main.Release_soZona_VnutroBunky);
		Assert.False(Main.Release_soZona_Laser);
	}

	[Fact]
	public void ResetHeldFromBeforeCountsOnlyOnItsRisingEdge()
	{
		Main main = StartWithInputsOn();
		// The reset is already high on the first cycle, so the test expects it never to count
		// until it goes low and rises again.
		Main.Reset_ZonyCS = true;
		Controller.Cycle(main, 0);
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_CS);
		Main.Reset_ZonyCS = false;
		Controller.Cycle(main, 10);
		Main.Reset_ZonyCS = true;
		Controller.Cycle(main, 10);
		Assert.True(Main.soZona_CS);
		// The reset stays held high across the stop, and the returning panel must not re-release
		// the zone from it.
		Main.siCS_Panel = false;
		Controller.Cycle(main, 10);
		Main.siCS_Panel = true;
		Controller.Cycle(main, 10);
		Assert.False(Main.soZona_CS);
	}

	[Fact]
	public void ConsoleRefusesAWordThatIsNoInputAndAppliesTheRest()
	{
		TextWriter standardOutput = Console.Out;
		TextWriter standardError = Console.Error;
		StringWriter output = new StringWriter();
		StringWriter errors = new StringWriter();
		// Reset_Zona names no field of Main, so only that word is refused and the other two are
		// applied. The bare 10 on the second line just runs a cycle.
		Console.SetIn(new StringReader("0 siCS_Panel=1 Reset_Zona=1 siCS_Checker=1\n10\n"));
		Console.SetOut(output);
		Console.SetError(errors);
		Controller.Main(new string[0]);
		// Output is restored before the asserts run.
		Console.SetOut(standardOutput);
		Console.SetError(standardError);
		Assert.Contains("Reset_Zona=1", errors.ToString());
		// Main prints one output line per input line, so two lines are expected.
		string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(2, lines.Length);
		// The leading space stops Release_soExternyCS_KanalA=1 from matching. The trailing space
		// rules out a longer name.
		Assert.Contains(" soExternyCS_KanalA=1 ", lines[1]);
	}
}
