/*
 * Destructible block whose life equals the score when it spawns. Each ball hit adds to
 * BGameOverGUI.ScoreIndex and removes one life. Above zero, the brick is tinted toward the
 * low-life colour. At zero, it spawns a hit particle and removes its row object after a frame end
 * and a physics step. The colours come from BColorsManager and are blended by the ratio of
 * remaining life to the current score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Brick : MonoBehaviour
{
    public SpriteRenderer spriteRenderer; //cache the sprite renderer
    public TextMesh lifeText;
    public int life;

    private RowObject rowObject;

    void Awake()
    {


    }
    void Start()
    {
        rowObject = GetComponent<RowObject>();
        // Life is taken from the score at Start, so a brick spawned at score 7 takes seven hits.
        life = ScoreHandler.instance.score;
        lifeText.text = life.ToString();
        //set the original color-

        this.lifeText.color = BColorsManager.instance.brickColorOnMaxLife;
        this.spriteRenderer.color = BColorsManager.instance.brickColorOnMaxLife;

        setHalfBrickRotation();

    }

    void Update()
    {


    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            TakeDamage();
            SoundsManager.instance.PlayBrickHitAudio();
        }
    }

    public void TakeDamage()
    {
        BGameOverGUI.ScoreIndex += 1; // adding score
        life--; // decrease life

        if (life <= 0)
            StartCoroutine(DestroyObject());
        else
        {
            StartCoroutine(DamageColorEffect());
            UpdateLifeText();
            lifeText.color = getTargetColorBasedOnLife();
        }
    }

    Color getTargetColorBasedOnLife()
    {
        Color from = BColorsManager.instance.brickColorOnMaxLife;
        Color to = BColorsManager.instance.brickColorOnMinLife;

        // maxLife is the current score, not the life the brick started with.
        int maxLife = ScoreHandler.instance.score;

        float factor = ((float)(life) / maxLife);
        // Example: score 10 and life 6 give 0.6 - 0.1 = 0.5, halfway between the two colours; life
        // 1 gives 0, which is the minimum-life colour.
        factor -= (1f / maxLife);
        return Color.Lerp(to, from, factor);
    }

    IEnumerator DamageColorEffect()
    {
        Color targetColor = getTargetColorBasedOnLife();

        float lerper = 0;
        float colorTransitionVelocity = 0.1f;

        while (lerper < 1)
        {
            // lerper grows by deltaTime / 0.1, so the flash from black to the target colour lasts
            // about a tenth of a second.
            lerper += Time.deltaTime / colorTransitionVelocity;

            spriteRenderer.color = Color.Lerp(Color.black, targetColor, lerper);
            yield return new WaitForEndOfFrame();
        }

    }

    IEnumerator DestroyObject()
    {
        // Removal waits for the end of the current frame and then one fixed update after the last
        // hit.
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        InstantiateDestroyParticle();
        rowObject.DestroySelf();
    }

    void InstantiateDestroyParticle()
    {
        Instantiate(Resources.Load("hitParticle"), transform.position, Quaternion.identity);
    }

    void UpdateLifeText()
    {
        lifeText.text = life.ToString();
    }

    void setHalfBrickRotation()
    {

        int randomRotation = Random.Range(0, 4);

        // The rotation is a random multiple of 90 degrees, from 0 to 270; resetting the text's
        // world angles keeps the number upright.
        transform.Rotate(0f, 0f, randomRotation * 90);
        lifeText.transform.eulerAngles = Vector3.zero;

    }

    // on life change uppdate color 

    public void SetColorBasedOnLife()
    {
        lifeText.color = getTargetColorBasedOnLife();
        this.spriteRenderer.color = getTargetColorBasedOnLife();
    }



}
