using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The board as the example builds it, driven through ObjectMover a frame a mouse line.
public class BoardTests
{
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
        Drag("Car", "down 300 200", "move 340 250");
        Assert.Equal(new[] { "0.00 0.00", "-4.10 2.05", "6.15 2.05", "-8.20 -6.15" },
            Player.Objects.Skip(1).Select(o => FormattableString.Invariant($"{o.transform.position.x:0.00} {o.transform.position.y:0.00}")));
    }
}
