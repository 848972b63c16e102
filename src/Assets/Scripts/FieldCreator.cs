/*
 * Builds one patch of floating islands ahead of the player and registers it with the controller.
 * CreateAField builds a density map, seeds one island, then repeatedly picks a random free cell
 * touching reserved ones and reserves a square around it. The square's half-width is the
 * difficulty value plus the chosen prefab's spacing, scaled by local density, and placement stops
 * when no such cell remains. randomIsland and randomDec pick prefabs from six tiers by the ship's
 * distance, and randomIsland leaves the prefab's spacing in islandSpace for the caller.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class FieldCreator : MonoBehaviour {

    [Header("OBJECT SETTINGS")]
    public GameObject[] Islands1;
    public int[] IslandsSpace1;
    public GameObject[] Islands2;
    public int[] IslandsSpace2;
    public GameObject[] Islands3;
    public int[] IslandsSpace3;
    public GameObject[] Islands4;
    public int[] IslandsSpace4;
    public GameObject[] Islands5;
    public int[] IslandsSpace5;
    public GameObject[] Islands6;
    public int[] IslandsSpace6;
    public int ShipSquare;

    [Header("SPAWN SETTINGS")]
    public AnimationCurve difficulty;
    public Vector2 fieldSize;
    public float[,] densityMap;
    public int[,] fillMap;
    public int forcePoints = 3;

    public GameObject Cube;
    public Controller contr;
    public float dif;
    public GameObject particles;
    public GameObject[] dec1;
    public GameObject[] dec2;
    public GameObject[] dec3;
    public GameObject[] dec4;
    public GameObject[] dec5;
    public GameObject[] dec6;
    /// <summary>
    /// Extra reserved cells for the last placement, set by randomIsland and forced to 4 for the
    /// coin.
    /// </summary>
    private int islandSpace;
    [Range(0, 1)]
    public float difRange;
    public GameObject Coin;

    public void CreateAField(Vector3 playersPos)
    {   bool coinCreated = false;
        dif = (1 - difficulty.Evaluate(playersPos.z / 5000f)) * 5;
        difRange = playersPos.z / 5000f;
        CreateADensityMap();
        // Every piece of this field is parented here, so the controller tracks the field as one
        // object.
        GameObject holder = Instantiate(new GameObject(), playersPos, Quaternion.identity);
        holder.name = "Holder";
        GameObject par = Instantiate(particles, playersPos, Quaternion.identity);
        GameObject dec = Instantiate(randomDec(), new Vector3(playersPos.x, playersPos.y - 53.6f, playersPos.z), Quaternion.identity);
        par.transform.parent = holder.transform;
        dec.transform.parent = holder.transform;
        List<GameObject> spawned = new List<GameObject>();

        fillMap = new int[(int)fieldSize.x, (int)fieldSize.y];
        // Integer Random.Range excludes its maximum, so the seed lies in 1..size-2, inside the
        // border the neighbour scan skips.
        Vector3 startPoint = new Vector3(Random.Range(1, (int)fieldSize.x - 1), 2f, Random.Range(1, (int)fieldSize.y - 1));
        GameObject isl = randomIsland();
        // Each cell is 3 world units; subtracting half the grid width centres the field on the
        // player's x, while z only extends forward. Height varies from -3 to 7.
        spawned.Add(Instantiate(isl, new Vector3(playersPos.x+startPoint.x * 3 - (int)fieldSize.x/2*3, Random.Range(startPoint.y - 5f, startPoint.y + 5), playersPos.z + startPoint.z * 3), isl.transform.rotation));
        float buff;
        buff = dif;
        // Spacing is added only for the reservation and restored after it, so dif does not grow
        // across placements.
        dif += islandSpace;
        // Reserves a square of half-width (int)(dif * density); with dif 4, islandSpace 2 and
        // density 1 that is 6, covering cells x-6 to x+5.
        for (int x = (int)startPoint.x - (int)(dif * densityMap[(int)startPoint.x, (int)startPoint.z]); x < (int)startPoint.x + (int)(dif * densityMap[(int)startPoint.x, (int)startPoint.z]); x++)
        {
            for (int y = (int)startPoint.z - (int)(dif * densityMap[(int)startPoint.x, (int)startPoint.z]); y < (int)startPoint.z + (int)(dif * densityMap[(int)startPoint.x, (int)startPoint.z]); y++)
            {
                // Clamping pins out-of-range indices to the edge row or column, so squares near
                // the edge also mark border cells.
                fillMap[Mathf.Clamp(x, 0, (int)fieldSize.x - 1), Mathf.Clamp(y, 0, (int)fieldSize.y - 1)] = 1;
            }
        }
        dif = buff;
        List<Vector2> points = new List<Vector2>();
        bool end = false;
        // Each pass lists free interior cells touching a reserved cell in any of eight directions;
        // the loop ends on the first pass that finds none.
        while (!end)
        {
            end = true;
            for (int i = 1; i < (int)fieldSize.x - 1; i++)
                for (int j = 1; j < (int)fieldSize.y - 1; j++)
                {
                    if (fillMap[i, j] == 0)
                        if (fillMap[i + 1, j] == 1 || fillMap[i + 1, j + 1] == 1 || fillMap[i + 1, j - 1] == 1 || fillMap[i, j - 1] == 1 ||
                        fillMap[i, j+1] == 1 || fillMap[i - 1, j] == 1 || fillMap[i - 1, j + 1] == 1 || fillMap[i - 1, j - 1] == 1)
                        {
                            points.Add(new Vector2(i, j));
                            end = false;
                        }
                }
            if (!end)
            {
                int rand = Random.Range(0, points.Count);
                startPoint = new Vector3(points[rand].x, 2f, points[rand].y);
                // The first frontier pick becomes the coin; every later pick spawns an island.
                if (coinCreated)
                {
                    isl = randomIsland();
                    spawned.Add(Instantiate(isl, new Vector3(playersPos.x+startPoint.x * 3 - (int)fieldSize.x / 2 * 3, Random.Range(startPoint.y - 5f, startPoint.y + 5), playersPos.z + startPoint.z * 3), isl.transform.rotation));
                }
                else {
                    // The coin sits at a fixed height of -0.3 and is parented at once, while
                    // islands are parented after the loop.
                    GameObject coin = Instantiate(Coin, new Vector3(playersPos.x + startPoint.x * 3 - (int)fieldSize.x / 2 * 3, -0.3f, playersPos.z + startPoint.z * 3), Coin.transform.rotation);
                    coin.transform.parent = holder.transform;
                    coinCreated = true;
                    islandSpace = 4;
                }

                buff = dif;
                dif += islandSpace;
                for (int x = (int)startPoint.x - (int)(dif * densityMap[(int)startPoint.x, (int)startPoint.z]); x < (int)startPoint.x + (int)(dif * densityMap[(int)startPoint.x, (int)startPoint.z]) ; x++)
                {
                    for (int y = (int)startPoint.z - (int)(dif * densityMap[(int)startPoint.x, (int)startPoint.z]); y < (int)startPoint.z + (int)(dif * densityMap[(int)startPoint.x, (int)startPoint.z]) ; y++)
                    {
                        fillMap[Mathf.Clamp(x, 0, (int)fieldSize.x - 1), Mathf.Clamp(y, 0, (int)fieldSize.y - 1)] = 1;
                    }
                }
                dif = buff;
                // Cleared so the next pass lists only the frontier left after this reservation.
                points = new List<Vector2>();
            }

        }
        foreach(GameObject item in spawned)
        {
            item.transform.parent = holder.transform;
        }
        contr.activeLevels.Add(holder);
    }
    /// <summary>
    /// Thresholds are checked from highest down, so the first match wins; the two farthest tiers
    /// also switch the scene to "Lava" on every call. A distance of 0 or less returns null.
    /// </summary>
    public GameObject randomIsland()
    {
        // The tier follows the active ship's z, not the playersPos given to CreateAField.
        float shipDistance = contr.SpaceShips[contr.currentSpaceShip].transform.position.z;
        islandSpace = 0;
        if(shipDistance > 10000)
        {
            contr.ChangeScene("Lava");
            int num = Random.Range(0, Islands6.Length);
            islandSpace = IslandsSpace6[num];
            return Islands6[num];
        }
        if (shipDistance > 8000)
        {
            contr.ChangeScene("Lava");
            int num = Random.Range(0, Islands5.Length);
            islandSpace = IslandsSpace5[num];
            return Islands5[num];
        }
        if (shipDistance > 3000)
        {
            int num = Random.Range(0, Islands4.Length);
            islandSpace = IslandsSpace4[num];
            return Islands4[num];
        }
        if (shipDistance > 2000)
        {
            int num = Random.Range(0, Islands3.Length);
            islandSpace = IslandsSpace3[num];
            return Islands3[num];
        }
        if (shipDistance > 1000)
        {
            int num = Random.Range(0, Islands2.Length);
            islandSpace = IslandsSpace2[num];
            return Islands2[num];
        }
        if (shipDistance > 0)
        {
            int num = Random.Range(0, Islands1.Length);
            islandSpace = IslandsSpace1[num];
            return Islands1[num];
        }
        return null;
    }
    public GameObject randomDec()
    {
        float shipDistance = contr.SpaceShips[contr.currentSpaceShip].transform.position.z;
        // CreateAField calls this before randomIsland, which sets islandSpace again.
        islandSpace = 0;
        if (shipDistance > 10000)
        {
            return dec6[Random.Range(0, dec6.Length)];
        }
        if (shipDistance > 8000)
        {
            return dec5[Random.Range(0, dec5.Length)];
        }
        if (shipDistance > 3000)
        {
            return dec4[Random.Range(0, dec4.Length)];
        }
        if (shipDistance > 2000)
        {
            return dec3[Random.Range(0, dec3.Length)];
        }
        if (shipDistance > 1000)
        {
            return dec2[Random.Range(0, dec2.Length)];
        }
        if (shipDistance > 0)
        {
            return dec1[Random.Range(0, dec1.Length)];
        }
        return null;
    }
    public void CreateADensityMap()
    {
        // Cells start at density 1, so outside stamped patches the half-width is just dif plus
        // spacing.
        densityMap = new float[(int)fieldSize.x, (int)fieldSize.y];
        for (int i = 0; i < (int)fieldSize.x; i++)
        {
            for (int j = 0; j < (int)fieldSize.y; j++)
            {
                densityMap[i, j] = 1;
            }
        }
        for(int k = 0; k < forcePoints; k++)
        {
            int x = Random.Range(0, (int)fieldSize.x - 1);
            int y = Random.Range(0, (int)fieldSize.y - 1);
            // Integer arguments select the int overload, so density is 2, 3 or 4 and the stamped
            // value is 1, 1.5 or 2.
            float density = Random.Range(2, 5);
            for (int i = x; i < density + x; i++)
            {
                for (int j = y; j < density + y; j++)
                {
                    if (i < (int)fieldSize.x && j < (int)fieldSize.y)
                    {
                        densityMap[i, j] = density/2;
                        // Mirrors the patch about (x, y): for density 3 at x = 5 the loop writes
                        // columns 5 to 7 and the mirror adds 4 and 3, giving 5 columns. Mirrored
                        // indices must exceed 0, and later patches overwrite earlier ones.
                        if ((x - (i - x)) > 0 && (x - (i - x)) < (int)fieldSize.x) densityMap[(x - (i - x)), j] = densityMap[i, j];
                        if ((y - (j - y)) > 0 && (y - (j - y)) < (int)fieldSize.y) densityMap[i, (y - (j - y))] = densityMap[i, j];
                        if ((x - (i - x)) > 0 && (x - (i - x)) < (int)fieldSize.x && (y - (j - y)) > 0 && (y - (j - y)) < (int)fieldSize.y) densityMap[(x - (i - x)), (y - (j - y))] = densityMap[i, j];
                    }
                }
            }
        }
    }


}
