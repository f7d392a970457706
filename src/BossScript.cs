/*
 * Runs a boss encounter through a fixed sequence of states: it waits below the screen, climbs into
 * place on its first collision, then roars and attacks on a timer, and is defeated after counted
 * particle hits. Coroutines and Invoke timers move the boss from one state to the next, and
 * bossStatus is the shared flag that decides which hits and attacks are accepted. Defeat sets the
 * mission status, sends messages to the Levels, Mop and Cameras objects, plays the explosions and
 * then the sinking fall. While the mission status is isRestarted, SetRestart puts every part back
 * to its starting state.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// States of the boss; isEnter waits for the first collision, and while the boss is in isRoar,
/// isExploiting or isDying it ignores particle hits.
/// </summary>
public enum BossStatus { isEnter, isMoving, isAttacking, isRoar, isExploiting, isDestroyed, isDying };

public class BossScript : MonoBehaviour
{
    /// <summary>
    /// Head animator; the tk2dSprite on the same object is flipped by Attack and recoloured by
    /// HurtColor, Explotions and SetRestart.
    /// </summary>
    private tk2dSpriteAnimator head;
    /// <summary>
    /// Emitters under Head; Attack plays one of them, and PlayRoar and SetRestart stop both.
    /// </summary>
    private ParticleSystem leftAttack, rightAttack;
    private BoxCollider boxCollider;
#region Body components.
    private GameObject body;
    /// <summary>
    /// Six leg animators (Leg1 to Leg6), started and stopped together and recoloured along with the
    /// head and body.
    /// </summary>
    private tk2dSpriteAnimator[] legs;
    private BossStatus bossStatus;
    /// <summary>
    /// Five explosion animators under Body, hidden until Explotions shows them one at a time.
    /// </summary>
    private tk2dSpriteAnimator[] explotions;
#endregion
    /// <summary>
    /// Wreck sprite, fully transparent until Explotions fades it in; its ExplotionSmoke emitter
    /// runs during the fall.
    /// </summary>
    private GameObject destroyed;
    /// <summary>
    /// Counted hits left; starting at 1, the first counted hit begins the explosion sequence.
    /// </summary>
    private int life = 1;
 
    void Start ()
    {
        // Children are looked up by name once here, so Start must run before any other method that
        // uses these references.
        head = transform.FindChild("Head").GetComponent<tk2dSpriteAnimator>();
        leftAttack = transform.FindChild("Head").transform.FindChild("ParticleSystemL").GetComponent<ParticleSystem>();
        rightAttack = transform.FindChild("Head").transform.FindChild("ParticleSystemR").GetComponent<ParticleSystem>();
        boxCollider = transform.GetComponent<BoxCollider>();
#region Body components.
        body = transform.FindChild("Body").gameObject;
        legs = new tk2dSpriteAnimator[6];
        // Leg1 to Leg6 are direct children of the boss, while Explotion1 to Explotion5 sit under
        // Body.
        for (int i = 0 ; i < 6 ; i++)
        {
            legs[i] = transform.FindChild("Leg" + (i+1)).GetComponent<tk2dSpriteAnimator>();
        }
        explotions = new tk2dSpriteAnimator[5];
        for (int i = 0; i < 5; i++)
        {
            explotions[i] = body.transform.FindChild("Explotion" + (i + 1)).GetComponent<tk2dSpriteAnimator>();
            explotions[i].transform.GetComponent<MeshRenderer>().enabled = false;
        }
#endregion
        destroyed = transform.FindChild("Destroyed").gameObject;
        destroyed.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
        // Starting point below the arena; EnterBoss raises the boss from here, and SetRestart
        // returns it here.
        transform.position = new Vector2(4f, -9f);
        bossStatus = BossStatus.isEnter;
    }
 
    void Update ()
    {
        // Only isRestarted acts here; SetRestart is called every frame while it lasts, and its
        // collider-height guard keeps the reset from repeating.
        switch (MissionManagerScript.missionStatus)
        {
            case MissionStatus.isPlaying:
             
            break;
             
            case MissionStatus.isPaused:
             
            break;
             
            case MissionStatus.isRestarted:
                SetRestart();
            break;
        }
    }
 
    void OnCollisionEnter(Collision collision)
    {
        // StartCoroutine runs EnterBoss up to its first yield at once, so PlayLegs sets isMoving
        // before this returns and later collisions only log the state.
        if (bossStatus == BossStatus.isEnter)
        {
            StartCoroutine("EnterBoss");
            // Shrinks the collider from the tall shape set by SetRestart (height 40, centre 15) to
            // an 8-high box, which also clears the height marker SetRestart checks.
            boxCollider.center = new Vector3(0f, 0f, 0f);
            boxCollider.size = new Vector3(5f, 8f, 5f);
            collision.rigidbody.isKinematic = true;
        }
        else
        {
            Debug.Log(bossStatus);
        }
    }
 
    void OnParticleCollision(GameObject other)
    {
        // Each counted hit calls PlayRoar, which holds isRoar for 1.6 s until Idle, so further
        // hits in that window are ignored.
        if (bossStatus != BossStatus.isRoar && bossStatus != BossStatus.isExploiting && bossStatus != BossStatus.isDying)
        {
            life--;
            PlayRoar();
            // HurtColor finishes flashing after 0.8 s, before Explotions ends its 1 s wait and
            // starts fading the same sprites.
            StartCoroutine(HurtColor());
            if (life == 0)
            {
                PlayExplotions();
            }
        }
    }
 
    void Idle()
    {
        head.Play("Idle");
        bossStatus = BossStatus.isMoving;
    }
 
    IEnumerator EnterBoss()
    {
        PlayLegs();
        float y = -9f;
        // Climbs from y = -9 in steps of 0.1 until y reaches -0.3, about 87 steps of at least 0.01
        // s each.
        while (y < -0.3)
        {
            yield return new WaitForSeconds(0.01f);
            transform.position = new Vector2(4f, y);
            y += 0.1f;
        }
        StopLegs();
        PlayRoar();
        // PlayRoar queues Idle after 1.6 s; this 1.8 s wait lets the roar end before Idle and the
        // legs run again.
        yield return new WaitForSeconds(1.8f);
        Idle();
        PlayLegs();
        // Tells the Levels object to start scrolling, for example MovingAreaScript's SetCanMove.
        GameObject.Find("Levels").SendMessage("SetCanMove", true);
        // First attack 10 s from now, then every 10 s until CancelInvoke runs in PlayExplotions or
        // SetRestart.
        InvokeRepeating("PlayAttack", 10f, 10f);
    }
 
    void PlayLegs()
    {
        for (int i = 0 ; i < 6 ; i++)
        {
            legs[i].Play();
        }
        bossStatus = BossStatus.isMoving;
    }
 
    void StopLegs()
    {
        for (int i = 0 ; i < 6 ; i++)
        {
            legs[i].Stop();
        }
    }
 
    void PlayRoar()
    {
        // A roar cuts an attack short; stopping by name works because PlayAttack starts Attack by
        // name.
        if (bossStatus == BossStatus.isAttacking){
            StopCoroutine("Attack");
            rightAttack.Stop();
            leftAttack.Stop();
            GameAudio.SFXStop(GameAudio.SfxBossAttack);
        }
        bossStatus = BossStatus.isRoar;
        head.Play("Roar");
        GameAudio.SFXPlay(GameAudio.SfxBossRoar, false, 0.8f);
        GameObject.Find("Cameras").SendMessage("RoarEffect");
        // After 1.6 s Idle sets isMoving, which ends the window in which hits are ignored.
        Invoke("Idle", 1.6f);
    }
 
    void PlayAttack()
    {
        // An attack that falls due during a roar is skipped, and the next one comes 10 s later.
        if(bossStatus == BossStatus.isRoar){
            return;
        }
        StartCoroutine("Attack");
    }
 
    IEnumerator Attack()
    {
        bossStatus = BossStatus.isAttacking;
        GameObject mop = GameObject.Find("Mop");
        // Side 1 aims right and 0 aims left: mop x = -5 gives 0, x = 12 gives 1, and between those
        // GetMopRight alone decides; x exactly 4 keeps the default 1.
        int side = 1;
        if(mop.transform.position.x < -2f){
            side = 0;
        }else if(mop.transform.position.x > 10f){
            side = 1;
        }else if(mop.transform.position.x < 4f && !mop.GetComponent<MopScript>().GetMopRight()){
            side = 0;
        }else if(mop.transform.position.x > 4f && !mop.GetComponent<MopScript>().GetMopRight()){
            side = 0;
        }else if(mop.transform.position.x < 4f && mop.GetComponent<MopScript>().GetMopRight()){
            side = 1;
        }else if(mop.transform.position.x > 4f && mop.GetComponent<MopScript>().GetMopRight()){
            side = 1;
        }
        if (side == 1)
        {
            head.transform.GetComponent<tk2dSprite>().FlipX = true;
            head.Play("Attack");
            yield return new WaitForSeconds(0.6f);
            rightAttack.Play();
        }
        else
        {
            head.transform.GetComponent<tk2dSprite>().FlipX = false;
            head.Play("Attack");
            yield return new WaitForSeconds(0.6f);
            leftAttack.Play();
        }
        GameAudio.SFXPlay(GameAudio.SfxBossAttack, false, 0.8f);
        // The whole attack takes 0.6 + 2.1 + 0.6 = 3.3 s, then Idle returns the boss to isMoving.
        yield return new WaitForSeconds(2.1f);
        head.Play("AfterAttack");
        yield return new WaitForSeconds(0.6f);
        Idle();
    }
 
    IEnumerator HurtColor()
    {
 
        // Even steps turn yellow and odd steps turn white, 0.05 s each, so the 16 steps give 8
        // flashes in 0.8 s and end on white.
        for (int i = 0 ; i < 16 ; i++)
        {
            if (i % 2 == 0)
            {
                head.GetComponent<tk2dSprite>().color = Color.yellow;
                body.GetComponent<tk2dSprite>().color = Color.yellow;
                for (int j = 0 ; j < 6 ; j++)
                {
                    legs[j].GetComponent<tk2dSprite>().color = Color.yellow;
                }
            }else{
                head.GetComponent<tk2dSprite>().color = Color.white;
                body.GetComponent<tk2dSprite>().color = Color.white;
                for (int j = 0 ; j < 6 ; j++)
                {
                    legs[j].GetComponent<tk2dSprite>().color = Color.white;
                }
            }
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(0.2f);
    }
 
    void PlayExplotions()
    {
        // Leaving isPlaying stops the scrolling in MovingAreaScript.FixedUpdate and the segment
        // changes in LevelScript.Update.
        MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
        GameObject.Find("Levels").SendMessage("SetCanMove", false);
        GameObject.Find("Mop").SendMessage("Idle");
        StopLegs();
        // Also cancels a pending Idle from PlayRoar, and an entry still rising. Otherwise Idle or
        // EnterBoss would set isMoving again in the middle of the explosions.
        CancelInvoke();
        StopCoroutine("EnterBoss");
        bossStatus = BossStatus.isExploiting;
        StartCoroutine("Explotions");
    }
 
    IEnumerator Explotions()
    {
        yield return new WaitForSeconds(1f);
        // Over the five explosions the wreck alpha rises by 0.33 each time (0.33, 0.66, 0.99, …),
        // while the boss alpha falls by 0.2 (0.8, 0.6, 0.4, 0.2, about 0).
        float opacity = 0f;
        float opacitySprite = 1f;
        for (int i = 0 ; i < 5 ; i++)
        {
            explotions[i].transform.GetComponent<MeshRenderer>().enabled = true;
            explotions[i].Play();
            destroyed.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, opacity += (1f*0.33f));
            opacitySprite -= 0.2f;
            head.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, opacitySprite);
            body.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, opacitySprite);
            for(int j = 0 ; j < 6 ; j++)
            {
                legs[j].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, opacitySprite);
            }
            yield return new WaitForSeconds(0.6f);
        }
        yield return new WaitForSeconds(0.5f);
        // The sequence lasts 1 + 5 × 0.6 + 0.5 = 4.5 s before the fall.
        PlayDying();
    }
 
    void PlayDying()
    {
        // Update has no case for isFinished, so this state leaves the per-frame switch idle.
        MissionManagerScript.missionStatus = MissionStatus.isFinished;
        bossStatus = BossStatus.isDying;
        destroyed.transform.FindChild("ExplotionSmoke").GetComponent<EllipsoidParticleEmitter>().emit = true;
        StartCoroutine("Dying");
    }
 
    IEnumerator Dying()
    {
        float x = 4f;
        float y = -0.3f;
        // Sinks from -0.3 to -9 in steps of 0.1 every 0.025 s, about 2.2 s; x alternates 3.95 and
        // 4.05, starting at 3.95 because x begins at 4, so the boss shakes.
        while (y > -9f)
        {
            yield return new WaitForSeconds(0.025f);
            if(x >= 4){
                x = 3.95f;
            }else{
                x = 4.05f;
            }
            transform.position = new Vector2(x, y);
            y -= 0.1f;
        }
        yield return new WaitForSeconds(0.025f);
        destroyed.transform.FindChild("ExplotionSmoke").GetComponent<EllipsoidParticleEmitter>().emit = false;
        bossStatus = BossStatus.isDestroyed;
        // Only after the fall ends is the Mop told to salute.
        GameObject.Find("Mop").SendMessage("Saluting");
    }
 
    public BossStatus GetStatus()
    {
        return bossStatus;
    }
 
    private void SetRestart()
    {
        // A collider height of 40 means this reset has already run in the current restart.
        if (boxCollider.size.y == 40f)
        {
            return;
        }
 
        // Stops every coroutine (including HurtColor and Dying) and every pending Invoke (Idle,
        // PlayAttack).
        StopAllCoroutines();
        CancelInvoke();
        transform.position = new Vector2(4f, -9f);
 
        StopLegs();
 
        head.Stop();
        head.GetComponent<tk2dSprite>().SetSprite("head_iddle0001");
        leftAttack.Stop();
        rightAttack.Stop();
        CancelInvoke("PlayAttack");
 
        // The tall collider, together with isEnter below, readies the boss for a new entry on its
        // next collision.
        boxCollider.center = new Vector3(0f, 15f, 0f);
        boxCollider.size = new Vector3(5f, 40f, 5f);
 
        rightAttack.Stop();
        leftAttack.Stop();
        GameAudio.SFXStop(GameAudio.SfxBossAttack);
 
        destroyed.transform.FindChild("ExplotionSmoke").GetComponent<EllipsoidParticleEmitter>().emit = false;
 
        for (int i = 0 ; i < 5 ; i++)
        {
            explotions[i].transform.GetComponent<MeshRenderer>().enabled = false;
        }
 
        destroyed.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, 0f);
        head.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        body.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        for(int i = 0 ; i < 6 ; i++)
        {
            legs[i].GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        }
 
        bossStatus = BossStatus.isEnter;
        // Restores the one-hit life so the next counted hit again starts the explosions.
        life = 1;
    }
}
