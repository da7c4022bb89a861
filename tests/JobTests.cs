/*
 * Play starts the example with a build index, writes a whole key script to its input and closes
 * that input so the read loop ends, then returns everything it printed. Status keeps only the
 * status lines, so status[i] follows the i-th accepted line of keys, and At reads one labelled
 * coordinate pair from such a line. The tests then check the positions, facing, carrying and music
 * in those lines, as well as the engine's load and shown/hidden lines in the full output. Times
 * follow from step counts at 0.02 s each, so "wait 160" ends at 3.20 s.
 */
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Each test plays the example in a process of its own, as the game's static state lasts as long as
// its process, and reads what it prints: one status line per line of keys, between the engine's lines.
public class JobTests
{
    // From the tree scene back to the main scene three times, to level 3 beside the cockpit.
    private const string ToLevel3 = "wait 160\nright 90\nwait 110\n" + "wait 160\nright 45\nwait 110\n"
        + "wait 160\nright 90\nwait 110\n" + "wait 160\nright 40\nwait 110\n" + "wait 160\nright 90\nwait 110\nwait 160\n";
    /// <summary>
    /// One round trip with a brick: facing left with e held, a pause, then facing right with e held
    /// and another pause; the brick tests chain it three times.
    /// </summary>
    private const string PickAndDrop = "left e 30\nwait 40\nright e 30\nwait 40\n";

    private static string Play(int scene, string keys)
    {
        // The scene number becomes args[0] of Main.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Example).Assembly.Location + " " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using Process game = Process.Start(start);
        game.StandardInput.Write(keys);
        // Closing the input makes ReadLine return null, which ends the loop and lets the process
        // exit.
        game.StandardInput.Close();
        // Reads all the output before waiting, so a full pipe cannot stall the game while the test
        // waits for it to exit.
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return output;
    }

    private static string[] Status(string output)
    {
        return output.Split('\n').Where(line => line.StartsWith("time ")).ToArray();
    }

    // The x and y after a label of a status line, such as "player (1.00, 2.00)".
    private static float[] At(string status, string label)
    {
        Match match = Regex.Match(status, label + @" \((-?[\d.]+), (-?[\d.]+)\)");
        Assert.True(match.Success, status);
        return new[] { float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture) };
    }

    [Fact]
    public void Walk_moves_the_player_and_turns_the_sprite()
    {
        string[] status = Status(Play(0, "wait 160\nleft 10\nright 20\n"));
        // status[1] follows "left 10"; the 160 waited steps pass the first 3 s, during which the
        // player cannot move.
        Assert.True(At(status[1], "player")[0] < -0.5f);
        Assert.Contains("facing left", status[1]);
        Assert.True(At(status[2], "player")[0] > At(status[1], "player")[0] + 1);
        Assert.Contains("facing right", status[2]);
    }

    [Fact]
    public void Player_can_not_move_in_the_first_3_s_nor_during_a_pick_up()
    {
        // In scene 2, right 140 ends at 2.80 s and jump 5 at 2.90 s, both within the first 3 s, so
        // the player stays at (0, 1); right e 20 then starts a pick-up, and the player must not
        // move during the right 30 that follows.
        string[] status = Status(Play(2, "right 140\njump 5\nwait 20\nright e 20\nright 30\n"));
        Assert.Equal(new[] { 0f, 1f }, At(status[0], "player"));
        Assert.Equal(new[] { 0f, 1f }, At(status[2], "player"));
        Assert.Equal(At(status[3], "player"), At(status[4], "player"));
    }

    [Fact]
    public void Jump_lifts_the_player_who_lands_again()
    {
        string[] status = Status(Play(0, "wait 160\njump 1\nwait 20\nwait 100\n"));
        // status[2] comes 21 steps after the jump; the landing height of 1 is the ground's top of
        // 0.5 plus half the player's box.
        Assert.True(At(status[2], "player")[1] > 2.5f);
        Assert.Equal(1f, At(status[3], "player")[1]);
    }

    [Fact]
    public void Camera_eases_toward_the_player_and_its_offset()
    {
        string[] status = Status(Play(0, "wait 160\nright 30\nwait 50\n"));
        Assert.True(At(status[1], "camera")[0] < At(status[1], "player")[0] - 0.3f);
        // Equal compares the two-decimal values, so after 50 steps of waiting the camera must
        // match the player to the printed digit.
        Assert.Equal(At(status[2], "player")[0], At(status[2], "camera")[0]);
        Assert.Equal(At(status[2], "player")[1] + 1, At(status[2], "camera")[1]);
    }

    [Fact]
    public void Music_rises_to_0_7_from_2_s_to_5_s_and_falls_to_0_when_the_player_leaves()
    {
        string[] status = Status(Play(2, "wait 100\nwait 75\nwait 75\nright 80\nwait 90\n"));
        // The status lines fall at 100, 175 and 250 steps, that is at 2.00, 3.50 and 5.00 s, so
        // 0.35 is halfway up the rise.
        Assert.Contains("music 0.00", status[0]);
        Assert.Contains("music 0.35", status[1]);
        Assert.Contains("music 0.70", status[2]);
        Assert.Contains("scene key and door", status[4]);
        Assert.Contains("music 0.00", status[4]);
    }

    [Fact]
    public void Doorway_locks_the_player_fades_and_loads_the_next_scene()
    {
        string output = Play(0, "wait 160\nright 70\nright 20\nwait 75\nwait 10\n");
        string[] status = Status(output);
        // The position after "right 70" must equal the position after 20 more steps of right,
        // because the player is held still there.
        Assert.Equal(At(status[1], "player"), At(status[2], "player"));
        Assert.Contains("scene MainScene | level 0", status[3]);
        Assert.Contains("music 0.00", status[3]);
        Assert.Contains("scene 1 bricks loaded", output);
        Assert.Contains("scene bricks | level 0", status[4]);
    }

    [Fact]
    public void Open_exit_raises_the_level_and_places_the_player_further_on()
    {
        string output = Play(2, "wait 160\nright 90\nwait 110\n");
        // The shown line comes straight after the load line because Awake runs once loading is
        // false, so a SetActive made from Awake is printed.
        Assert.Contains("scene 0 MainScene loaded\naddByDescendant0 shown", output);
        // y 4.00 is the top of the level-1 ground, 3.5, plus half the player's box.
        Assert.Contains("scene MainScene | level 1 | player (19.01, 4.00)", Status(output)[2]);
    }

    [Fact]
    public void Three_bricks_taken_facing_left_and_dropped_rebuild_the_tower_and_open_the_exit()
    {
        string output = Play(1, "wait 160\n" + PickAndDrop + PickAndDrop + PickAndDrop + "right 70\nwait 110\n");
        // (?s) lets "." match newlines, so the pattern checks the order of the events across the
        // whole output.
        Assert.Matches("(?s)bricks0 hidden.*dropping brick.*bricks1 hidden.*dropping brick.*bricks2 hidden.*"
            + "dropping brick\ntowerBefore hidden\ntowerAfter shown\n.*scene 0 MainScene loaded", output);
    }

    [Fact]
    public void Bricks_one_in_hand_at_a_time_and_the_exit_stays_shut_before_the_last_drop()
    {
        // The extra "e 60" holds e with no direction; only two drops may follow, and the main
        // scene never loads.
        string output = Play(1, "wait 160\nleft e 30\ne 60\nright e 30\nwait 40\n" + PickAndDrop + "right 70\nwait 110\n");
        Assert.DoesNotContain("bricks2 hidden", output);
        Assert.Equal(2, Regex.Matches(output, "dropping brick").Count);
        Assert.DoesNotContain("MainScene", output);
    }

    [Fact]
    public void Key_taken_facing_it_opens_the_door()
    {
        string output = Play(2, "wait 160\nright e 20\nwait 40\nright e 10\nright 25\ne 1\n");
        string[] status = Status(output);
        Assert.Contains("Key hidden\n", output);
        Assert.True(At(status[3], "player")[0] > At(status[2], "player")[0] + 0.5f);
        Assert.Contains("Door hidden\n", output);
    }

    [Fact]
    public void Door_stays_without_the_key()
    {
        string output = Play(2, "wait 160\nright 45\ne 5\n");
        Assert.DoesNotContain("Door hidden", output);
        Assert.DoesNotContain("Key hidden", output);
    }

    [Fact]
    public void Tree_felled_facing_right_is_carried()
    {
        string output = Play(3, "wait 160\nright e 25\nwait 40\nright e 10\n");
        Assert.Contains("treeUp hidden\nleafReturned hidden\ntreeDown shown\n", output);
        string[] status = Status(output);
        Assert.Contains("carrying True", status[2]);
        Assert.True(At(status[3], "player")[0] > At(status[2], "player")[0] + 0.5f);
    }

    [Fact]
    public void Pick_up_facing_away_does_nothing()
    {
        string output = Play(3, "wait 160\nright 60\nleft e 25\nwait 40\n");
        Assert.DoesNotContain("treeUp hidden", output);
        Assert.Contains("carrying False", Status(output)[3]);
    }

    [Fact]
    public void Cockpit_taken_and_placed_at_level_3_leads_to_the_credits()
    {
        string output = Play(3, ToLevel3 + "right e 20\nwait 40\nright e 10\nright 40\ne 5\nwait 150\n");
        // (.*\n){3} allows exactly three lines between the cockpit being hidden and the placed
        // cockpit being shown.
        Assert.Matches("level 3.*\nCockPit hidden\n(.*\n){3}PlacedCockPit shown\n.*\nscene 4 credits loaded", output);
    }

    [Fact]
    public void Cockpit_spot_without_the_cockpit_does_nothing()
    {
        string output = Play(3, ToLevel3 + "right 70\ne 5\nwait 150\n");
        Assert.Contains("level 3", output);
        Assert.DoesNotContain("PlacedCockPit shown", output);
        Assert.DoesNotContain("credits", output);
    }

    [Fact]
    public void Credits_scroll_down_to_24_8_and_stay()
    {
        string output = Play(4, "wait 60\nwait 10\nwait 40\n");
        string[] status = Status(output);
        Assert.Equal(new[] { 0f, 25.2f }, At(status[0], "camera"));
        Assert.True(At(status[1], "camera")[1] <= 24.8f);
        Assert.Equal(At(status[1], "camera"), At(status[2], "camera"));
        // A load of build index -1 is expected; Engine.Load reports it and leaves the credits
        // scene in place.
        Assert.Contains("error: no scene with build index -1", output);
        Assert.Contains("scene credits", status[2]);
    }

    [Fact]
    public void Kept_object_survives_every_later_load()
    {
        string output = Play(1, "wait 160\n" + PickAndDrop + PickAndDrop + PickAndDrop + "right 70\nwait 110\nwait 160\nright 45\nwait 110\n");
        // Sky, kept from the bricks scene, must be listed on both later loads.
        Assert.Contains("scene 0 MainScene loaded; kept: Sky", output);
        Assert.Contains("scene 2 key and door loaded; kept: Sky", output);
    }
}
