/*
 * Checks DestructionScript.Fragment on a hand-built cube, and that Return on the menu loads The
 * World, where the Player can jump after a second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void FragmentLeavesFourPartsAtTheQuarterCentresAndTheCubeGoes()
    {
        Game.Load(0);
        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.localScale = new Vector3(2, 1, 2);
        GameObject prefabs = new GameObject("Prefabs");
        // The template hangs under an inactive parent, so it is not among the objects found by tag
        // and only the copies are counted.
        prefabs.SetActive(false);
        GameObject part = GameObject.CreatePrimitive(PrimitiveType.Cube);
        part.tag = "Part";
        part.transform.parent = prefabs.transform;

        DestructionScript.Fragment(cube, part, new Vector3(1, 1, 1));
        Game.Run(1);

        GameObject[] copies = GameObject.FindGameObjectsWithTag("Part");
        // A 2 by 2 cube cut into 1 by 1 parts gives centres at ±0.5 on x and z, and the cube is
        // gone after one frame.
        Assert.Equal(
            new[] { "(0.50, 0.00, -0.50)", "(-0.50, 0.00, -0.50)", "(0.50, 0.00, 0.50)", "(-0.50, 0.00, 0.50)" },
            System.Array.ConvertAll(copies, c => c.transform.position.ToString()));
        Assert.True(cube == null);
    }

    [Fact]
    public void ReturnOnTheMenuStartsTheGameAndThePlayerLands()
    {
        Game.Load(0);
        Game.Run(1, KeyCode.Return);
        Assert.Equal("The World", SceneManager.GetActiveScene().name);
        Game.Run(60);
        Assert.True(Game.Find("Player").GetComponent<PlayerController>().canJump);
    }
}
