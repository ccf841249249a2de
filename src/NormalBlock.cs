/*
 * Runs an obstacle block whose number and color are rolled each time it is enabled; the number's
 * range widens as the player's _TimeCountSpeed passes 20 and then 30. While the number is above
 * zero, each hit from the player's first body part lowers it by one, removes one player body part,
 * fades the block toward white and sets the camera's _isStop. Once it is zero, the next
 * Player-tagged hit hides the block, clears _isStop, spawns an effect and plays sound 1.
 */
using UnityEngine;

public class NormalBlock : MonoBehaviour
{
    public GameObject _TextCount;
    public int _Count;
    public int _MaxCount;
    public int _ID;
    public GameObject[] _SideBlock;
    public GameObject _Effect;


    Color targetColor;
    /// <summary>
    /// Block color captured just before a hit, used as the dark end of the fade.
    /// </summary>
    Color colorMedium;
    void Start()
    {
        _InitObject();
    }
    void OnEnable()
    {
        _InitObject();
    }

    /// <summary>
    /// Index of this instance's previous color pick, starting at 0, so two picks in a row never
    /// repeat.
    /// </summary>
    int pre_random = 0;
    Color getTargetColorBasedOnLife()
    {
        // pick a number which is not the pre_random
        // && define target color from random number

        int _randomNum = Random.Range(0, 10);

        if (_randomNum != pre_random)
        {
            pre_random = _randomNum;
        }
        else
        {
            // On a repeat, rerolls among the other indices: pre_random 4 gives 0–3 or 5–9 on a
            // coin flip, while 0 and 9 have only one side.
            if (pre_random == 0)
            {
                _randomNum = Random.Range(1, 10);
            }
            else if (pre_random == 9)
            {
                _randomNum = Random.Range(0, 9);
            }
            else
            {
                int side = Random.Range(0, 2);

                if (side == 0)
                {
                    _randomNum = Random.Range(0, pre_random);
                }
                else if (side == 1)
                {
                    _randomNum = Random.Range(pre_random + 1, 10);

                }

            }
            pre_random = _randomNum;
        }

        // Maps the index to one of ten fixed colors; the choice does not depend on _Count.
        switch (_randomNum)
        {
            case 0:
                targetColor = new Color(0.96862745f, 0.7647059f, 0.40784314f, 1f);

                break;
            case 1:
                targetColor = new Color(0.3019608f, 0.8509804f, 0.7294118f, 1f);

                break;

            case 2:
                targetColor = new Color(0.4509804f, 0.5921569f, 0.96862745f, 1f);

                break;

            case 3:
                targetColor = new Color(0.4392157f, 0.7254902f, 0.9882353f, 1f);

                break;

            case 4:
                targetColor = new Color(0.73333335f, 0.9098039f, 0.3882353f, 1f);

                break;

            case 5:
                targetColor = new Color(0.92941177f, 0.4745098f, 0.83137256f, 1f);

                break;

            case 6:
                targetColor = new Color(0.9764706f, 0.89411765f, 0.38431373f, 1f);

                break;

            case 7:
                targetColor = new Color(0f, 0.84705883f, 0.13333334f, 1f);

                break;

            case 8:
                targetColor = new Color(0.9882353f, 0.3882353f, 0.40392157f, 1f);

                break;

            case 9:
                targetColor = new Color(0.9607843f, 0.5137255f, 0.3647059f, 1f);
                break;
        }



        return targetColor;

    }

    Color getTargetColorFadedOnLife()
    {
        // dark color
        Color darkColor = colorMedium;

        //lighter color
        Color lightColor = new Color(1f, 1f, 1f, 1f);

        // compare _Count with _MaxCount
        int maxCount = _MaxCount;

        float progress = (float)_Count / maxCount;
        // Blends from white toward colorMedium by (max-1)/max: with _MaxCount 10 the new color is
        // 90% current and 10% white, so each hit moves it further toward white.
        progress = (float)(maxCount - 1) / maxCount;

        return Color.Lerp(lightColor, darkColor, progress);
    }


    /// <summary>
    /// Runs from OnEnable and then Start, so on first activation it rolls twice and the second roll
    /// stands.
    /// </summary>
    public void _InitObject()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
        _SideBlock[0].SetActive(true);
        _SideBlock[1].SetActive(true);

        _TextCount.SetActive(true);
        if (GameObject.Find("PlayerManager").GetComponent<PlayerMovment>()._TimeCountSpeed <= 20f)
        {
            // Integer ranges exclude the maximum: 1–14 here, 10–49 and 10–149 in the later bands;
            // _MaxCount keeps the starting value for the fade.
            _Count = Random.Range(1, 15);
            _MaxCount = _Count;

            // Reading .material gives this renderer its own material instance, so the color is not
            // shared with other blocks.
            GetComponent<Renderer>().material.color = getTargetColorBasedOnLife();

        }
        else if (GameObject.Find("PlayerManager").GetComponent<PlayerMovment>()._TimeCountSpeed > 20f && GameObject.Find("PlayerManager").GetComponent<PlayerMovment>()._TimeCountSpeed <= 30f)
        {
            _Count = Random.Range(10, 50);
            _MaxCount = _Count;

            GetComponent<Renderer>().material.color = getTargetColorBasedOnLife();
        }
        else
        {
            _Count = Random.Range(10, 150);
            _MaxCount = _Count;
            GetComponent<Renderer>().material.color = getTargetColorBasedOnLife();
        }
        _TextCount.GetComponent<TextMesh>().text = "" + _Count;
        if (_Count <= 0)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            _TextCount.SetActive(false);
            _SideBlock[0].SetActive(false);
            _SideBlock[1].SetActive(false);
        }
    }

    void OnCollisionEnter(Collision collision) //check if there is collision with player
    {
        if (collision.gameObject.tag == "Player" && gameObject.tag == "BlockCollider")
        {
            if (_Count > 0)
            {
                // Only a hit from BodyPart[0] counts; other body parts touching the block do
                // nothing while _Count is above zero.
                if (collision.gameObject == GameObject.Find("PlayerManager").GetComponent<PlayerMovment>().BodyPart[0].gameObject)
                {
                    // color fading
                    colorMedium = GetComponent<Renderer>().material.color;


                    // apply fading effect while taking damage
                    GetComponent<Renderer>().material.color = getTargetColorFadedOnLife();

                    // A block starting at 3 takes three head hits, each costing the player one
                    // part, before it reaches 0.
                    _Count -= 1;
                    _TextCount.GetComponent<TextMesh>().text = "" + _Count;
                    GameObject.Find("PlayerManager").GetComponent<PlayerMovment>()._RemoveFirstIndex();


                    // Set on every counted hit; it is cleared only when the block breaks below.
                    GameObject.Find("Main Camera").GetComponent<CameraMove>()._isStop = true;
                }
            }

            else
            {

                // Reached on a Player-tagged hit once _Count is 0, without the BodyPart[0] check;
                // the block is hidden, not destroyed, and _InitObject shows it again on re-enable.
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                gameObject.GetComponent<BoxCollider>().enabled = false;
                _SideBlock[0].SetActive(false);
                _SideBlock[1].SetActive(false);
                _TextCount.SetActive(false);
                GameObject.Find("Main Camera").GetComponent<CameraMove>()._isStop = false;

                // The effect copy uses the block's position with the prefab's own rotation and is
                // destroyed after 0.3 seconds.
                Destroy(Instantiate(_Effect, gameObject.transform.position, _Effect.transform.rotation), 0.3f);
                GameObject.Find("PlayerManager").GetComponent<PlayerMovment>()._PlaythisSound(1);
            }
        }
    }
    void OnCollisionExit(Collision collision)
    {
    }
}
