/*
 * Scrolls three background blocks at a parallax ratio. Any block that drifts too far from the
 * camera is moved to the other end of the row.
 */
using UnityEngine;

public class BackGroundMovement : MonoBehaviour
{


    [SerializeField]
    private GameObject[] backGrounds;
    private int currentMid;
    [SerializeField]
    private float movementRatio = 0.1f;
    [SerializeField]
    private float length = 100.0f;
    [SerializeField]
    private float bgScaleX = 2.0f;

    private void Start()
    {
        currentMid = 1;
        // Half the sprite's pixel width, divided by 100 and scaled. Example: a 2048-pixel sprite
        // with bgScaleX 2 gives 1024 / 100 * 2 = 20.48.
        length = backGrounds[0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.rect.width / 2.0f;
        length /= 100.0f;
        length *= bgScaleX;
    MoveBlock(backGrounds[0],backGrounds[1], -1 );
    MoveBlock(backGrounds[2],backGrounds[1], 1 );
    }

    public void ChangePosX(float diff)
    {
        // Moves the blocks against diff at movementRatio: a shift of 5 moves them by -0.5.
        diff *= -movementRatio;

        for (int i =0; i < 3; i++)
        {
            backGrounds[i].transform.position = new Vector3(backGrounds[i].transform.position.x + diff, backGrounds[i].transform.position.y, backGrounds[i].transform.position.z);
        }

        for (int i = 0; i < 3; i++)
        {
            float x_block = backGrounds[i].transform.position.x;
            float x_cam = Camera.main.transform.position.x;
            // A block more than 3 lengths right of the camera goes to the left of the next block
            // in the array. A block more than 3 lengths left goes to the right of the previous
            // one. Both indices wrap around.
            if (x_block > x_cam + length * 3)
            {
                MoveBlock(backGrounds[i], backGrounds[i >= 2 ? 0 : i + 1], -1);
            }
            else if (x_block < x_cam - length * 3)
            {
                MoveBlock(backGrounds[i], backGrounds[i > 0 ? i - 1 : 2], 1);
            }
        }

    }
    void MoveBlock(GameObject currentBlock, GameObject Target, int direction)
    {
        // Places the block 2 * length minus 0.1 away in the chosen direction, which leaves a 0.1
        // overlap between blocks.
        currentBlock.transform.position = new Vector3(Target.transform.position.x + length * 2.0f  * Mathf.Sign(direction) + -0.1f * Mathf.Sign( direction ), Target.transform.position.y, Target.transform.position.z);

    }

}
