/*
 * Each test rebuilds the board with Scenes.Board, replays mouse lines through Scenes.Frame and
 * reads one block's position afterward. The camera puts 10 pixels on a unit and pixel (300, 300)
 * on world (0, 0), which turns each pixel into the expected world coordinate. The scene, Input and
 * PlayerPrefs are static, so the tests are not run in parallel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The board as the example builds it, driven through ObjectMover a frame a mouse line.
public class BoardTests
{
    /// <summary>
    /// Starts from a fresh board on every call, so positions left by an earlier Drag in the same
    /// test never carry over.
    /// </summary>
    static Vector3 Drag(string block, params string[] lines)
    {
        Scenes.Board();
        foreach (string line in lines)
        {
            Scenes.Frame(line);
        }
        return Player.Objects.First(o => o.name == block).transform.position;
    }

    [Fact]
    public void A_held_block_follows_the_mouse_along_its_lane()
    {
        // The press at x 259 is world -4.1 and the move to 299 is world -0.1, so the Car moves 4
        // units right while the mouse's changes in y are ignored.
        Vector3 car = Drag("Car", "down 259 320", "move 279 300", "move 299 340");
        Assert.Equal(-0.1, car.x, 3);
        Assert.Equal(2.05, car.y, 3);

        Vector3 truck = Drag("Truck", "down 361 320", "move 381 300");
        Assert.Equal(6.15, truck.x, 3);
        Assert.Equal(0.05, truck.y, 3);
    }

    [Fact]
    public void A_press_on_the_background_moves_nothing()
    {
        Vector3 background = Drag("Background", "down 300 200", "move 340 250");
        Assert.Equal(0, background.x, 3);
        Assert.Equal(0, background.y, 3);
    }

    [Theory]
    [InlineData("Car", 259, 320, 294, 320, 0, 2.05)]
    [InlineData("Car", 259, 320, 224, 320, -8.2, 2.05)]
    [InlineData("Car", 259, 320, 244, 320, -4.1, 2.05)]
    [InlineData("Truck", 361, 320, 361, 285, 6.15, -2.05)]
    public void A_released_block_snaps_to_the_nearest_cell(string block, int x, int y, int toX, int toY, double snappedX, double snappedY)
    {
        Vector3 snapped = Drag(block, $"down {x} {y}", $"move {toX} {toY}", $"up {toX} {toY}");
        Assert.Equal(snappedX, snapped.x, 3);
        Assert.Equal(snappedY, snapped.y, 3);
    }

    [Fact]
    public void A_block_stops_at_the_block_in_its_way()
    {
        // Past 299, the Car's right edge (x + 4.1) would cross 4.1, the Truck's left edge, so the
        // Car stays at -0.1; the release then snaps it to 0.
        Vector3 car = Drag("Car", "down 259 320", "move 279 320", "move 299 320", "move 319 320", "move 339 320");
        Assert.Equal(-0.1, car.x, 3);
        Scenes.Frame("up 339 320");
        Assert.Equal(0, Player.Objects.First(o => o.name == "Car").transform.position.x, 3);

        // Stopped there, it follows the mouse back before the mouse is back over the press point.
        car = Drag("Car", "down 259 320", "move 299 320", "move 339 320", "move 290 320");
        Assert.Equal(-1, car.x, 3);

        // Nor does one long move carry it into or past that block.
        car = Drag("Car", "down 259 320", "move 380 320");
        Assert.Equal(-4.1, car.x, 3);
    }
}
