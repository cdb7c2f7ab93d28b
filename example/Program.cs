// The start: Unity's part and no more. It builds a scene, as Unity's editor would load it, then reads
// standard input, a frame a line ("down X Y", "move X Y", "up X Y": the mouse in pixels), steps the
// frame and prints every object of the scene.
using System;
using System.Globalization;
using UnityEngine;

public static class Scenes
{
    // 600 x 600 pixels over 60 x 60 units: 10 pixels a unit, pixel (300, 300) on world (0, 0).
    static GameObject MainCamera()
    {
        GameObject main = new GameObject("Main Camera");
        main.transform.position = new Vector3(0, 0, -10);
        Camera camera = main.AddComponent<Camera>();
        camera.orthographicSize = 30;
        camera.pixelWidth = 600;
        camera.pixelHeight = 600;
        return main;
    }

    static GameObject Box(string name, float x, float y, float z, Vector3 size, string tag = "Untagged")
    {
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.transform.position = new Vector3(x, y, z);
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    // The 6 x 6 board of 4.1-unit cells; blocks at ObjectHolder's depth 0.
    public static void Board()
    {
        Player.NewScene();
        MainCamera().AddComponent<ObjectMover>();
        // Background lies at z 1, behind the blocks at z 0. A ray from the camera at z -10 enters
        // a block at 9.5 units, before the background at 11, so the block is the hit.
        Box("Background", 0, 0, 1, new Vector3(24.6f, 24.6f, 0), "Background");
        Box("Car", -4.1f, 2.05f, 0, new Vector3(8.2f, 4.1f, 1), "Horizontal");
        Box("Truck", 6.15f, 2.05f, 0, new Vector3(4.1f, 12.3f, 1), "Vertical");
        Box("Van", -8.2f, -6.15f, 0, new Vector3(8.2f, 4.1f, 1), "Horizontal");
    }

    // The rating dialog, its fields set while it is inactive; then it is shown, and OnEnable runs.
    public static void RateDialog()
    {
        Player.NewScene();
        MainCamera();
        GameObject dialog = new GameObject("Review");
        // Kept inactive so the AddComponent below does not run OnEnable before Stars, Rate,
        // Contact and BundleId are set.
        dialog.SetActive(false);
        Review review = dialog.AddComponent<Review>();
        review.Stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Stars sit at x -10, -5, 0, 5, 10 and y 5, which is pixels 200 to 400 at y 350. Pixel
            // 350 hits Star4.
            review.Stars[i] = Box("Star" + (i + 1), 5 * i - 10, 5, -1, new Vector3(4, 4, 0));
            review.Stars[i].AddComponent<MeshRenderer>();
        }
        review.Rate = Box("rate", 0, -5, -1, new Vector3(10, 4, 0));
        // Both objects are named "rate" and sit on one spot. The tests tell them apart by creation
        // order, with Rate first.
        review.Contact = Box("rate", 0, -5, -1, new Vector3(10, 4, 0));
        Box("Cross", 12, 12, -1, new Vector3(4, 4, 0));
        review.BundleId = "com.example.carunblock";
        dialog.SetActive(true);
    }

    public static void Frame(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture, so "3.5" parses the same in every locale. A line of fewer than three
        // words throws.
        Vector3 mouse = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
        // Any word but down or up, such as move, only moves the mouse.
        Player.Frame(mouse, words[0] == "down", words[0] == "up");
    }

    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "review")
            RateDialog();
        else
            Board();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Frame(line);
            foreach (GameObject o in Player.Objects)
            {
                MeshRenderer renderer = o.GetComponent<MeshRenderer>();
                Console.WriteLine(FormattableString.Invariant($"{o.name} {o.transform.position.x:0.00} {o.transform.position.y:0.00}")
                    + (o.activeSelf ? "" : " inactive") + (renderer && !renderer.enabled ? " hidden" : ""));
            }
        }
    }
}
