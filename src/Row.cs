/*
 * Holds the objects of one board row, moves the row down one brick step when asked and destroys
 * the row once it is empty. Awake starts a watcher coroutine. It waits for the list to fill, then
 * for it to empty, then for any move down to finish, and finally removes the row from RowsManager
 * and destroys it. RowObject.DestroySelf removes entries from rowObjects, and that is what lets
 * the watcher move on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row : MonoBehaviour
{
    public List<RowObject> rowObjects;
    public bool isScrollingDown = false;
    public float moveDownVelocity = 1.5f;
    void Awake()
    {
        rowObjects = new List<RowObject>();
        StartCoroutine(CheckIfEmpty());
    }
    void Start()
    {
    }
    void Update()
    {
    }
    public IEnumerator CheckIfEmpty()
    {
        // Waiting for the first object keeps a row that is still being filled from being destroyed
        // at once; a row that never gets an object stays alive.
        while (rowObjects.Count == 0)
        {
            yield return new WaitForEndOfFrame();
        }
        while (rowObjects.Count > 0)
        {
            yield return new WaitForEndOfFrame();
        }
        // A row emptied during a move down is destroyed only after it reaches its target position.
        while (isScrollingDown)
        {
            yield return new WaitForEndOfFrame();
        }
        DestroyThisRow();
    }
    public IEnumerator MoveDown()
    {
        isScrollingDown = true;
        DestroyObjectThatNeedToBeDestroyedAtRowMoveDown();
        Vector2 targetPosition = transform.position;
        // One step is a brick side plus one gap, the same pitch RowsGenerator uses between
        // columns.
        targetPosition.y = transform.position.y - RowsGenerator.instance.brickSideSize() - RowsGenerator.instance.spaceBetweenEachBrick;
        while ((Vector2)transform.position != targetPosition)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveDownVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        isScrollingDown = false;
    }
    public void DestroyObjectThatNeedToBeDestroyedAtRowMoveDown()
    {
        // Iterates over a copy because DestroySelf removes items from rowObjects, and changing a
        // list during foreach throws.
        List<RowObject> tempRowObjects = new List<RowObject>(rowObjects);
        foreach (RowObject rowObject in tempRowObjects)
        {
            if (rowObject.hasToBeDestroyedAtNextRowMoveDown)
            {
                rowObject.DestroySelf();
            }
        }
    }
    public bool ContainsBrick()
    {
        // Any brick sets the flag, and the loop does not stop early.
        bool containsBrick = false;
        foreach (RowObject rowObject in rowObjects)
        {
            if (rowObject.objectType == RowObject.ObjectType.BRICK)
            {
                containsBrick = true;
            }
        }
        return containsBrick;
    }
    public void DestroyThisRow()
    {
        RowsManager.instance.rows.Remove(this);
        UnityEngine.Object.Destroy(gameObject);
    }
}
