/*
 * Animates an enemy that swings between two positions along a fixed path of sprite frames,
 * damaging the mop it touches. EnemyAttack starts the swing for the current side, Attack moves out
 * and Attack2 moves back, and each one flips attackNum and, while the detector still reports the
 * mop near, chains the other after a one-second pause. The object's own AudioSource plays the
 * impact sound, muted and paused in step with the game's sound setting and mission status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmasherScript : MonoBehaviour {
    private MissionManagerScript missionManagerScript;
    public EnemyType enemyType;
    private tk2dSpriteAnimator enemyAnimation;
    private tk2dSprite enemySprite;
    private EnemyDetectorScript enemyDetectorScript;
    private MopScript mop;
    private AudioSource audioSource;
    /// <summary>
    /// 1 means the object rests at the start and swings out next; 2 means it rests at (-4, 0) and
    /// swings back.
    /// </summary>
    private int attackNum;
    /// <summary>
    /// Set for the length of a swing so EnemyAttack ignores requests until it ends; it is already
    /// false during the one-second pause before a chained swing.
    /// </summary>
    private bool isAttacking;

    void Start() {
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
        missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
        enemyAnimation = transform.FindChild("AnimatedSprite").GetComponent<tk2dSpriteAnimator>();
        enemySprite = transform.FindChild("AnimatedSprite").GetComponent<tk2dSprite>();
        enemyDetectorScript = transform.FindChild("Detector").GetComponent<EnemyDetectorScript>();
        audioSource = GetComponent<AudioSource>();
        attackNum = 1;
        isAttacking = false;
    }
    void Update() {
        // Mute follows the global flag every frame, so toggling sound effects mid-swing takes
        // effect at once.
        if(GameAudio.isSFXMute == true) {
            audioSource.mute = true;
        }else{
            audioSource.mute = false;
        }
        switch(MissionManagerScript.missionStatus) {
            case MissionStatus.isPaused:
                if(audioSource.isPlaying == true) {
                    audioSource.Pause();
                }
                break;
            case MissionStatus.isPlaying:
                audioSource.UnPause();
                break;
            case MissionStatus.isRestarted:
                SetRestart();
                break;
        }
    }
    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.name == "Mop" && mop.GetPowerUpActive() == PowerUpActive.None && mop.GetIsKicked() == false) {
            collider.gameObject.SendMessage("EnemyDamage");
            missionManagerScript.DamageCount(enemyType);
        }
    }
    void EnemyAttack() {
        if (isAttacking) {
            return;
        }
        // Both coroutines are stopped by name before one starts, so a request during the pause
        // between chained swings cancels the pending chain; with attackNum 2, the waiting Attack
        // is stopped before it can start Attack2, and Attack2 is started here instead, leaving one
        // swing running.
        if (attackNum == 1) {
            StopCoroutine("Attack");
            StopCoroutine("Attack2");
            StartCoroutine("Attack");
        }else {
            StopCoroutine("Attack");
            StopCoroutine("Attack2");
            StartCoroutine("Attack2");
        }
    }
    IEnumerator Attack() {
        // Ten frames of 0.07 seconds, 0.7 seconds in all, carry the object from (0, 0) up through
        // (-2, 2.5) to (-4, 0), with the sound at the landing frame.
        isAttacking = true;
        enemySprite.SetSprite("smasher_attack0001");
        transform.localPosition = new Vector2(0, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0002");
        transform.localPosition = new Vector2(0, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0003");
        transform.localPosition = new Vector2(0, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0004");
        transform.localPosition = new Vector2(0, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0005");
        transform.localPosition = new Vector2(-0.5f, 1.5f);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0005");
        transform.localPosition = new Vector2(-2f, 2.5f);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0006");
        transform.localPosition = new Vector2(-3.5f, 1.5f);
        yield return new WaitForSeconds(0.07f);
        audioSource.Play();
        enemySprite.SetSprite("smasher_attack0007");
        transform.localPosition = new Vector2(-4f, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0008");
        transform.localPosition = new Vector2(-4f, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0009");
        transform.localPosition = new Vector2(-4f, 0);
        yield return new WaitForSeconds(0.07f);
        // The side is recorded before the chain check so a later EnemyAttack picks the return
        // swing even if the chain is cancelled.
        attackNum = 2;
        isAttacking = false;
        if(enemyDetectorScript.GetMopNear() == true) {
            yield return new WaitForSeconds(1f);
            StartCoroutine("Attack2");
        }
    }
    IEnumerator Attack2() {
        // Plays the same frames in reverse, from (-4, 0) back to (0, 0), with the sound as it
        // lands at the start.
        isAttacking = true;
        enemySprite.SetSprite("smasher_attack0009");
        transform.localPosition = new Vector2(-4f, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0008");
        transform.localPosition = new Vector2(-4f, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0007");
        transform.localPosition = new Vector2(-4f, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0006");
        transform.localPosition = new Vector2(-3.5f, 1.5f);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0005");
        transform.localPosition = new Vector2(-2f, 2.5f);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0005");
        transform.localPosition = new Vector2(-0.5f, 1.5f);
        yield return new WaitForSeconds(0.07f);
        audioSource.Play();
        enemySprite.SetSprite("smasher_attack0004");
        transform.localPosition = new Vector2(0, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0003");
        transform.localPosition = new Vector2(0, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0002");
        transform.localPosition = new Vector2(0, 0);
        yield return new WaitForSeconds(0.07f);
        enemySprite.SetSprite("smasher_attack0001");
        transform.localPosition = new Vector2(0, 0);
        yield return new WaitForSeconds(0.07f);
        attackNum = 1;
        isAttacking = false;
        if(enemyDetectorScript.GetMopNear() == true) {
            yield return new WaitForSeconds(1f);
            StartCoroutine("Attack");
        }
    }
    void SetRestart() {
        // Returns whenever mop is already set; only with no mop does it reset the swing state and
        // position, replay Idle, look the mop up again and stop both coroutines.
        if(mop != null) {
            return;
        }
        attackNum = 1;
        isAttacking = false;
        transform.localPosition = new Vector2(0f, 0f);
        enemyAnimation.Play("Idle");
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
        GameAudio.SFXStop(GameAudio.SfxBarrelEnemyJump);
        StopCoroutine("Attack");
        StopCoroutine("Attack2");
    }
}
