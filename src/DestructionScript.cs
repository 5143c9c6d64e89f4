/*
 * Breaks a box-shaped object into a grid of copies of part. Fragment treats main's local scale as
 * its size and finds its corners. It fills the box cell by cell from the +right, +up, -forward
 * corner, stepping along -right, -up and +forward, then destroys main.
 */
using UnityEngine;

public static class DestructionScript
{
    public static void Fragment(GameObject main, GameObject part, Vector3 size)
    {
        MeshRenderer mr = main.GetComponent<MeshRenderer>();
        MeshRenderer pmr = part.GetComponent<MeshRenderer>();

        // Each corner adds or subtracts half of main's scale along main's own right, up and
        // forward axes; corner1 is the +right, +up, -forward one.
        Vector3 corner1 = (main.transform.position + main.transform.right * (main.transform.localScale.x / 2) + main.transform.up * (main.transform.localScale.y / 2) + main.transform.forward * (main.transform.localScale.z / 2) * -1);
        Vector3 corner2 = (main.transform.position + main.transform.right * (main.transform.localScale.x / 2) + main.transform.up * (main.transform.localScale.y / 2) + main.transform.forward * (main.transform.localScale.z / 2));
        Vector3 corner3 = (main.transform.position + main.transform.right * (main.transform.localScale.x / 2) + main.transform.up * (main.transform.localScale.y / 2) * -1 + main.transform.forward * (main.transform.localScale.z / 2) * -1);
        Vector3 corner4 = (main.transform.position + main.transform.right * (main.transform.localScale.x / 2) + main.transform.up * (main.transform.localScale.y / 2) * -1 + main.transform.forward * (main.transform.localScale.z / 2));
        Vector3 corner5 = (main.transform.position + main.transform.right * (main.transform.localScale.x / 2) * -1 + main.transform.up * (main.transform.localScale.y / 2) + main.transform.forward * (main.transform.localScale.z / 2) * -1);
        Vector3 corner6 = (main.transform.position + main.transform.right * (main.transform.localScale.x / 2) * -1 + main.transform.up * (main.transform.localScale.y / 2) + main.transform.forward * (main.transform.localScale.z / 2));
        Vector3 corner7 = (main.transform.position + main.transform.right * (main.transform.localScale.x / 2) * -1 + main.transform.up * (main.transform.localScale.y / 2) * -1 + main.transform.forward * (main.transform.localScale.z / 2) * -1);
        Vector3 corner8 = (main.transform.position + main.transform.right * (main.transform.localScale.x / 2) * -1 + main.transform.up * (main.transform.localScale.y / 2) * -1 + main.transform.forward * (main.transform.localScale.z / 2));

        // Cell counts per axis. The loops run while the index is below them, so a fraction rounds
        // up: a scale of 2.5 over a size of 1 gives 3 cells.
        float xBlock = main.transform.localScale.x / size.x;
        float yBlock = main.transform.localScale.y / size.y;
        float zBlock = main.transform.localScale.z / size.z;
        Debug.Log((xBlock + " " + yBlock + " " + zBlock));

        // Offsets half a part inward on each axis, measured on part's axes, so the first cell's
        // center sits inside the corner.
        Vector3 gigaCord = (part.transform.right * (size.x / 2) * -1 + part.transform.up * (size.y / 2) * -1 + part.transform.forward * (size.z / 2));
        Vector3 firstCell = corner1 + gigaCord;

        // Each z slice places its first cell, then the rest of that top row along -right, then
        // each lower row with its own x cells; a 2x2x2 main with size 1 yields 8 pieces.
        for (int z = 0; z < zBlock; z++)
        {
            Vector3 zCell = (firstCell + (main.transform.forward * size.z) * z);
            // part's scale and material are set before cloning, so each copy is one cell in size
            // and takes main's material.
            part.transform.localScale = size;
            pmr.material = mr.material;
            // Pieces take main's rotation, so the grid follows main's orientation.
            Object.Instantiate(part, zCell, main.transform.rotation);
            part.transform.localScale = size;
            pmr.material = mr.material;
            Debug.Log("zBlock " + z + " created");
            for (int x = 1; x < xBlock; x++)
            {
                Object.Instantiate(part, (zCell - main.transform.right * (size.x) * x), main.transform.rotation);
                Debug.Log("xBlock " + x + " created");
                part.transform.localScale = size;
                pmr.material = mr.material;
            }
            for (int y = 1; y < yBlock; y++)
            {
                Vector3 yCell = zCell - main.transform.up * (size.y) * y;
                Object.Instantiate(part, yCell, main.transform.rotation);
                part.transform.localScale = size;
                pmr.material = mr.material;
                Debug.Log("yBlock " + y + " created");
                for (int x = 1; x < xBlock; x++)
                {
                    Object.Instantiate(part, yCell - main.transform.right * (size.x) * x, main.transform.rotation);
                    Debug.Log("xBlock " + x + " created");
                    part.transform.localScale = size;
                    pmr.material = mr.material;
                }
            }
            Debug.Log("Cycle");
        }
        Object.Destroy(main);
    }
}
