/*
 * Controls enemies of several kinds chosen by enemyType: a Shoot kind that is a single animated
 * object, and others built from child sprite, particle, shot and detector objects. Non-Shoot
 * enemies turn each frame to match the mop's facing, can be stomped from above or hit by the
 * shield and damage pieces, and otherwise damage the mop on contact. Attacks run through
 * EnemyAttack, then an animation-completed callback or a timed coroutine moves the shot sprite and
 * its collider. The detector collider is turned off while attacking or dead and back on by a
 * facing change or a restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShooterEnemyScript : MonoBehaviour {
    private MissionManagerScript missionManagerScript;
    public EnemyType enemyType;
    private tk2dSpriteAnimator enemyAnimation;
    private ParticleSystem killedParticle;
    private CircleCollider2D circleCollider2D;
    private tk2dSpriteAnimator enemyShoot;
    private GameObject detector;
    private MopScript mop;
    
    void Start() {
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
        missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
        // The Shoot kind keeps its animator on this object and has no children here, so
        // killedParticle, enemyShoot and detector are left unset for it.
        switch(enemyType) {
            case EnemyType.Shoot:
                enemyAnimation = GetComponent<tk2dSpriteAnimator>();
                break;
            default:
                enemyAnimation = transform.FindChild("AnimatedSprite").GetComponent<tk2dSpriteAnimator>();
                killedParticle = transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();
                enemyShoot = transform.FindChild("AnimatedSpriteShoot").GetComponent<tk2dSpriteAnimator>();
                detector = transform.FindChild("Detector").gameObject;
                break;
        }
        circleCollider2D = GetComponent<CircleCollider2D>();
    }
    void Update() {
        switch(MissionManagerScript.missionStatus) {
            case MissionStatus.isRestarted:
                SetRestart();
                break;
        }
        // A flip happens only when the facing disagrees with the scale sign, with 0.5 as the
        // magnitude; each flip hides the shot and its collider and turns the detector back on so
        // an attack can start again in the new direction.
        if(GetComponent<Collider2D>().enabled == true && enemyType != EnemyType.Shoot) {
            if(mop.GetMopIsLookingRight() == true) {
                if(transform.localScale.x < 0) {
                    transform.localScale = new Vector3(0.5f, transform.localScale.y, transform.localScale.z);
                    enemyShoot.GetComponent<Renderer>().enabled = false;
                    enemyShoot.GetComponent<Collider2D>().enabled = false;
                    detector.GetComponent<Collider2D>().enabled = true;
                }
            }else if(mop.GetMopIsLookingRight() == false) {
                if(transform.localScale.x > 0) {
                    transform.localScale = new Vector3(-0.5f, transform.localScale.y, transform.localScale.z);
                    enemyShoot.GetComponent<Renderer>().enabled = false;
                    enemyShoot.GetComponent<Collider2D>().enabled = false;
                    detector.GetComponent<Collider2D>().enabled = true;
                } 
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision) {
    }
    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.name == "Shield" || collider.gameObject.tag == "DamagePiece") {
            switch(enemyType) {
                // The Shoot kind is not killed here: its collider is off for three seconds, after
                // which EnableShoot turns it back on.
                case EnemyType.Shoot:
                    circleCollider2D.enabled = false;
                    Invoke("EnableShoot", 3);
                    break;
                default:
                    detector.GetComponent<Collider2D>().enabled = false;
                    circleCollider2D.enabled = false;
                    // The callback is cleared so that the end of the Killed clip does not reach
                    // AttachAnimation, which would switch back to Idle and, for YellowSocker, fire
                    // a shot.
                    enemyAnimation.AnimationCompleted = null;
                    enemyAnimation.Play("Killed");
                    killedParticle.Play();
                    GameAudio.SFXPlay(GameAudio.SfxKilled, false, 0.8f);
                    missionManagerScript.EnemiesCount(enemyType);
                    break;
            }
        }else if (collider.gameObject.name == "Mop") {
            switch(enemyType) {
                case EnemyType.Shoot:
                    collider.gameObject.SendMessage("EnemyDamage");
                    missionManagerScript.DamageCount(enemyType);
                    break;
                default:
                    // Two upward rays of length 0.2 start 0.3 to each side of the center and 0.41
                    // above it; if either meets the mop's collider, the contact counts as a
                    // landing on top, so the mop gets JumpingEnemy and this enemy dies instead of
                    // attacking.
                    Ray2D topRightRay = new Ray2D(new Vector2(transform.position.x + 0.3f, transform.position.y + 0.41f), Vector2.up);
                    Ray2D topLeftRay = new Ray2D(new Vector2(transform.position.x - 0.3f, transform.position.y + 0.41f), Vector2.up);
                    RaycastHit2D topRightHit = Physics2D.Raycast(topRightRay.origin, topRightRay.direction, 0.2f);
                    RaycastHit2D topLeftHit = Physics2D.Raycast(topLeftRay.origin, topLeftRay.direction, 0.2f);
                    if (topRightHit.collider == collider || topLeftHit.collider == collider) {
                        enemyAnimation.AnimationCompleted = null;
                        collider.gameObject.SendMessage("JumpingEnemy");
                        circleCollider2D.enabled = false;
                        enemyAnimation.Play("Killed");
                        killedParticle.Play();
                        detector.GetComponent<Collider2D>().enabled = false;
                        GameAudio.SFXPlay(GameAudio.SfxKilled, false, 0.8f);
                        missionManagerScript.EnemiesCount(enemyType);
                    }else {
                        // A kicked mop passes without damage; otherwise the mop is damaged and the
                        // Attack clip ends through AttachAnimation.
                        if(collider.gameObject.GetComponent<MopScript>().GetIsKicked() == false) {
                            collider.gameObject.SendMessage("EnemyDamage");
                            enemyAnimation.Play("Attack");
                            enemyAnimation.AnimationCompleted = AttachAnimation;
                            GameAudio.SFXPlay(GameAudio.SfxEnemyAttack, false, 0.8f);
                            missionManagerScript.DamageCount(enemyType);
                        }
                    }
                    break;
            }
        }
    }
    void OnTriggerExit2D(Collider2D collider) {
    }
    /// <summary>
    /// Called when an Attack clip finishes. For YellowSocker the shot is launched only if it is not
    /// already visible, which keeps a second completion from restarting a shot in flight; in every
    /// case the enemy returns to Idle and unregisters the callback.
    /// </summary>
    void AttachAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
        switch (enemyType) {
            case EnemyType.YellowSocker:
                if(enemyShoot.GetComponent<Renderer>().enabled == false) {
                    enemyShoot.GetComponent<Renderer>().enabled = true;
                    enemyShoot.GetComponent<Collider2D>().enabled = true;
                    enemyShoot.transform.localPosition = new Vector3(-1f, -0f, 1f);
                    enemyShoot.transform.GetComponent<tk2dSprite>().SetSprite("sockerShoot0001");
                    StartCoroutine("SockerShoot2");
                    GameAudio.SFXPlay(GameAudio.SfxSockerEnemyShot, false, 0.8f);
                }
                break;
            case EnemyType.ZookaBot:
                break;
        }
        enemyAnimation.Play("Idle");
        enemyAnimation.AnimationCompleted = null;
    }
    /// <summary>
    /// Steps the shot through four more frames every 0.025 seconds, moving it from local x -1 to
    /// -6; since the shot is a child and the parent's x scale flips with facing, the steps are
    /// mirrored when the enemy faces the other way.
    /// </summary>
    IEnumerator SockerShoot2() {
        var attack = enemyShoot.transform.GetComponent<tk2dSprite>();
        yield return new WaitForSeconds(0.025f);
        attack.SetSprite("sockerShoot0002");
        enemyShoot.transform.localPosition = new Vector3(-2.5f, -0.2f, 1f);
        yield return new WaitForSeconds(0.025f);
        attack.SetSprite("sockerShoot0003");
        enemyShoot.transform.localPosition = new Vector3(-4f, -0.4f, 1f);
        yield return new WaitForSeconds(0.025f);
        attack.SetSprite("sockerShoot0004");
        enemyShoot.transform.localPosition = new Vector3(-5f, -0.6f, 1f);
        yield return new WaitForSeconds(0.025f);
        attack.SetSprite("sockerShoot0005");
        enemyShoot.transform.localPosition = new Vector3(-6f, -0.8f, 1f);  
    }
    IEnumerator ZookaBotShoot() {
        // After a 0.2 second wind-up the shot appears and its collider offset is walked along a
        // path every 0.04 to 0.05 seconds, then the collider is disabled and the renderer hidden
        // 0.1 seconds later, about 0.59 seconds from the start. The Attack clip's completion
        // callback is registered here, so the enemy returns to Idle through AttachAnimation.
        var shootCollider2D = enemyShoot.GetComponent<Collider2D>();
        yield return new WaitForSeconds(0.2f);
        shootCollider2D.offset = new Vector2(1.05f, 0.25f);
        enemyShoot.GetComponent<Renderer>().enabled = true;
        enemyShoot.GetComponent<Collider2D>().enabled = true;
        enemyShoot.Play("BulletFall");
        GameAudio.SFXPlay(GameAudio.SfxZookabotEnemyAttack, false, 0.8f);
        enemyAnimation.AnimationCompleted = AttachAnimation;
        yield return new WaitForSeconds(0.05f);
        shootCollider2D.offset = new Vector2(0.575f, 0.325f);
        yield return new WaitForSeconds(0.04f);
        shootCollider2D.offset = new Vector2(0.1f, 0.325f);
        yield return new WaitForSeconds(0.04f);
        shootCollider2D.offset = new Vector2(-0.37f, 0.165f);
        yield return new WaitForSeconds(0.04f);
        shootCollider2D.offset = new Vector2(-0.7f, -0.17f);
        yield return new WaitForSeconds(0.04f);
        shootCollider2D.offset = new Vector2(-0.85f, -0.65f);
        yield return new WaitForSeconds(0.04f);
        shootCollider2D.offset = new Vector2(-0.88f, -0.65f);
        yield return new WaitForSeconds(0.04f);
        shootCollider2D.enabled = false;
        yield return new WaitForSeconds(0.1f);
        enemyShoot.GetComponent<Renderer>().enabled = false;
    }
    void EnemyAttack() {
        // Turning the detector collider off stops it from registering the mop until Update's
        // facing flip or SetRestart turns it back on.
        detector.GetComponent<Collider2D>().enabled = false;
        enemyShoot.GetComponent<Renderer>().enabled = false;
        enemyAnimation.Play("Attack");
        switch(enemyType) {
            case EnemyType.YellowSocker:
                enemyAnimation.AnimationCompleted = AttachAnimation;
                break;
            case EnemyType.ZookaBot:
                StartCoroutine("ZookaBotShoot");
                break;
        }
    }
    void EnableShoot() {
        circleCollider2D.enabled = true;
    }
    void SetToasterKilledPosition() {
        enemyAnimation.transform.localPosition = new Vector3(0f, -0.06f, 0f);
    }
    void SetRestart() {
        // Runs every frame of the restart status. For Shoot, a hidden object returns early and a
        // visible one is hidden with its collider off. Other kinds whose detector is still on
        // return early; the rest go back to Idle at their rest position with both colliders on,
        // and only that branch reaches the mop lookup below.
        switch(enemyType) {
            case EnemyType.Shoot:
                if(GetComponent<Renderer>().enabled == false && mop != null){
                    return;
                }
                GetComponent<Renderer>().enabled = false;
                GetComponent<Collider2D>().enabled = false;
                return;
            default:
                if(detector.GetComponent<Collider2D>().enabled == true && mop != null){
                    return;
                }
                enemyAnimation.Play("Idle");
                enemyAnimation.transform.localPosition = new Vector3(0, 0, 0f);
                circleCollider2D.enabled = true;
                detector.GetComponent<Collider2D>().enabled = true;
                break;
        }
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
    }
}
