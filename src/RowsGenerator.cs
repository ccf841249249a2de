/*
 * Builds rows of bricks and bonuses from Resources prefabs. Objects are sized so that
 * numberOfBrickPerRow squares plus the gaps between and around them fill the width of BGameBounds.
 * Awake measures a throwaway Brick instance to find the scale applied to every spawned object.
 * GenerateRow places a new row just below the top bound and rolls an object type for each column
 * against thresholds out of 100; an empty roll leaves a gap. GenerateRow returns the row to its
 * caller, while SpawnBounceBonusAtCenterX builds a one-item row and adds it to RowsManager itself.
 */
using UnityEngine;

public class RowsGenerator : MonoBehaviour {
    public static RowsGenerator instance;
    public Vector2 calculatedBrickScale;
    public int numberOfBrickPerRow =7;
    public float spaceBetweenEachBrick = 0.05f;
    /// <summary>
    /// The probability fields are rising thresholds on a roll from 0 to 99, not separate chances;
    /// GetObjectTypeToSpawn compares the roll against each one in turn.
    /// </summary>
    private int brickSpawnProbability = 35;
    /// <summary>
    /// This is never assigned, so it stays 0.
    /// </summary>
    private int emptySpawnProbability;
    private int halfBrickSpawnProbability = 65;
    private int plusBonusSpawnProbability = 79;
    private int horizontalBonusSpawnProbability = 87;
    private int verticalBonusSpawnProbability = 92;
    private int bounceBonusSpawnProbability = 94;
    private int coinBonusSpawnProbability = 97;
    private int totalprob = 100;

    void Awake()
    {
        instance = this;
        calculatedBrickScale = CalculateBrickScaleBasedOnNumberOfBricksPerRow();
    }
    void Start()
    {
    }
    void Update()
    {
    }
    public Row GenerateRow()
    {
        GameObject rowGameObject = (GameObject)Instantiate(Resources.Load("Row"));
        Row row = rowGameObject.GetComponent<Row>();
        row.transform.SetParent(transform);
        Vector3 rowPosition = row.transform.position;
        // The row's centre sits half a brick plus one gap below the top edge.
        rowPosition.y = BGameBounds.instance.topLeftCorner().y - brickSideSize() / 2 - spaceBetweenEachBrick;
        row.transform.position = rowPosition;
        for (int i = 0; i < numberOfBrickPerRow; i++)
        {
            RowObjectType objectTypeToSpawn = GetObjectTypeToSpawn();
            GameObject objectToSpawn = null;
            // An empty roll matches no branch, so objectToSpawn stays null and that column is left
            // blank.
            if(objectTypeToSpawn == RowObjectType.brick)
            {
                objectToSpawn = (GameObject)Resources.Load("Brick");
            }
            if (objectTypeToSpawn == RowObjectType.halfBrick)
            {
                objectToSpawn = (GameObject)Resources.Load("HalfBrick");
            }
            if (objectTypeToSpawn == RowObjectType.plusBonus)
            {
                objectToSpawn = (GameObject)Resources.Load("PlusBonus");
            }
            if (objectTypeToSpawn == RowObjectType.horizontalBouns)
            {
                objectToSpawn = (GameObject)Resources.Load("HorizontalBonus");
            }
            if (objectTypeToSpawn == RowObjectType.verticalBonus)
            {
                objectToSpawn = (GameObject)Resources.Load("VerticalBonus");
            }
            if (objectTypeToSpawn == RowObjectType.bounceBonus)
            {
                objectToSpawn = (GameObject)Resources.Load("BounceBonus");
            }
            if (objectTypeToSpawn == RowObjectType.coinBonus)
            {
                objectToSpawn = (GameObject)Resources.Load("Coin");
            }
            if (objectToSpawn != null)
            {
                objectToSpawn = Instantiate(objectToSpawn);
                RowObject rowObject = objectToSpawn.GetComponent<RowObject>();
                Vector2 objectPosition = new Vector2();
                objectToSpawn.transform.localScale = calculatedBrickScale;
                // Column centre is left edge + half a side + gap + i × (side + gap). With a side
                // of 1 and a gap of 0.05, column 0 sits at left + 0.55 and column 1 at left + 1.6.
                objectPosition.x = BGameBounds.instance.topLeftCorner().x + brickSideSize() / 2 + spaceBetweenEachBrick +
                    (brickSideSize() + spaceBetweenEachBrick) * i;
                objectPosition.y = row.transform.position.y;
                rowObject.transform.position = objectPosition;
                row.rowObjects.Add(rowObject);
                rowObject.transform.SetParent(row.transform);
            }
        }
        return row;
    }
    public float brickSideSize()
    {
        // Seven bricks leave eight gaps, counting one at each edge. With a width of 6 and a gap of
        // 0.05, side = (6 − 0.4) / 7 = 0.8.
        int horizontalLineSpaceNumberOfSpaces = numberOfBrickPerRow + 1;
        return (BGameBounds.instance.GetWidth() - spaceBetweenEachBrick * horizontalLineSpaceNumberOfSpaces) / numberOfBrickPerRow;
    }
    Vector2 CalculateBrickScaleBasedOnNumberOfBricksPerRow()
    {
        GameObject brick = (GameObject)Resources.Load("Brick");
        brick = Instantiate(brick);
        // The measuring instance is placed far away, since Destroy removes it only at the end of
        // the frame.
        brick.transform.position = new Vector3(10000,10000,10000);
        Brick brickComponent = brick.GetComponent<Brick>();
        Vector2 scale = new Vector2();
        float calculatedBrickSize = brickSideSize();
        // This is the scale that makes the sprite's world width equal the computed side. A prefab
        // scale of 1, a 2-unit-wide sprite and a side of 0.8 give 0.4; y copies x so objects stay
        // square.
        scale.x = brickComponent.transform.localScale.x * calculatedBrickSize / brickComponent.spriteRenderer.bounds.size.x;
        scale.y = scale.x;
        Destroy(brickComponent.gameObject);
        return scale;
    }
    public RowObjectType GetObjectTypeToSpawn()
    {
        // Each check overrides the one before, so the highest threshold the roll passes decides.
        // Rolls 0–35 stay empty, 36–65 give a brick, 66–79 a half brick, 80–87 a plus, 88–92 a
        // horizontal bonus, 93–94 a vertical bonus, 95–97 a bounce bonus and 98–99 a coin.
        RowObjectType objectTypeToSpawn = RowObjectType.empty;
        int random = Random.Range(0, totalprob);
        if (random > emptySpawnProbability)
        {
            objectTypeToSpawn = RowObjectType.empty;
        }
        if (random > brickSpawnProbability)
        {
            objectTypeToSpawn = RowObjectType.brick;
        }
        if (random > halfBrickSpawnProbability)
        {
            objectTypeToSpawn = RowObjectType.halfBrick;
        }
        if (random > plusBonusSpawnProbability)
        {
            objectTypeToSpawn = RowObjectType.plusBonus;
        }
        if (random > horizontalBonusSpawnProbability)
        {
            objectTypeToSpawn = RowObjectType.horizontalBouns;
        }
        if (random > verticalBonusSpawnProbability)
        {
            objectTypeToSpawn = RowObjectType.verticalBonus;
        }
        if (random > bounceBonusSpawnProbability)
        {
            objectTypeToSpawn = RowObjectType.bounceBonus;
        }
        if (random > coinBonusSpawnProbability)
        {
            objectTypeToSpawn = RowObjectType.coinBonus;
        }
        return objectTypeToSpawn;
    }
    public void SpawnBounceBonusAtCenterX(float y)
    {
        GameObject rowGameObject = (GameObject)Instantiate(Resources.Load("Row"));
        Row row = rowGameObject.GetComponent<Row>();
        row.transform.SetParent(transform);
        GameObject bounceBonusGameObject = (GameObject)Resources.Load("BounceBonus");
        bounceBonusGameObject = Instantiate(bounceBonusGameObject);
        RowObject bounceBonusRowObject = bounceBonusGameObject.GetComponent<RowObject>();
        Vector2 objectPosition = new Vector2();
        bounceBonusGameObject.transform.localScale = calculatedBrickScale;
        // x is fixed at world 0, and y comes from the caller.
        objectPosition.x = 0;
        objectPosition.y = y;
        bounceBonusRowObject.transform.position = objectPosition;
        row.rowObjects.Add(bounceBonusRowObject);
        bounceBonusRowObject.transform.SetParent(row.transform);
        // Unlike GenerateRow, this adds the new row to RowsManager here.
        RowsManager.instance.rows.Add(row);
    }
    public bool HaveToSpawnBrick()
    {
        int random = Random.Range(0, totalprob);
        // Returns true for rolls 0–34, so about 35 calls in 100.
        if (random < brickSpawnProbability)
        {
            return true;
        }
        return false;
    }
    public enum RowObjectType
    {
        empty,
        brick,
        halfBrick, 
        plusBonus,
        horizontalBouns,
        verticalBonus,
        bounceBonus,
        coinBonus
    }
}
