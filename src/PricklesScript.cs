/*
 * Drives a swimming enemy that loops through eight waypoints, damages the mop on contact and can
 * itself be killed. Start caches components and waypoint positions, and Update gates movement and
 * animation on the shared mission status. Trigger contacts lead either to an attack or to Die.
 * Animation-completed callbacks chain the steps: an Attack clip returns to Idle, while the Killed
 * clip starts a fade-out coroutine, and a restart re-runs Start for a dead enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PricklesScript : MonoBehaviour {
    private MissionManagerScript missionManagerScript;
    private MopScript mop;
    public EnemyType enemyType;
    private Vector3[] point;
    private tk2dSpriteAnimator animator;
    private tk2dSprite sprite;
    private ParticleSystem killedParticle;
    /// <summary>
    /// Index of the waypoint being swum toward; Start does not reset it, so after a restart the
    /// enemy resumes toward its last target.
    /// </summary>
    private int nextPos = 1;

    void Start() {
        missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
        transform.localPosition = new Vector2(0f, 0f);
        GetComponent<Collider2D>().enabled = true;
        animator = transform.FindChild("AnimatedSprite").GetComponent<tk2dSpriteAnimator>();
        sprite = transform.FindChild("AnimatedSprite").GetComponent<tk2dSprite>();
        sprite.color = new Color(1f, 1f, 1f, 1.0f);
        killedParticle = transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();
        animator.Play("Idle");
        animator.AnimationCompleted = null;
        point = new Vector3[8];
        // The waypoints are children of this object's parent, as this object is, so their local
        // positions share a space with transform.localPosition; their renderers are hidden so they
        // serve only as markers.
        for (int i = 0; i < 8; i++) {
            var waypoint = transform.parent.FindChild("Point" + i).gameObject;
            waypoint.GetComponent<Renderer>().enabled = false;
            var position = waypoint.transform.localPosition;
            point[i] = new Vector3( position.x, position.y, 0);
        }
    }

    void Update() {
        switch(MissionManagerScript.missionStatus) {
            case MissionStatus.isPaused:
                animator.Paused = true;
                break;
            case MissionStatus.isPlaying:
                if(animator.Paused == true) {
                    animator.Paused = false;
                }
                if(GetComponent<Collider2D>().enabled == true){
                    Swim();
                }
                break;
            case MissionStatus.isRestarted:
                SetRestart();
                break;
        }
    }
    void Swim() {
        // Movement happens only while the Idle clip plays, so the enemy holds still during Attack
        // and Killed. MoveTowards clamps each axis to the target at 3 units per second, which lets
        // the equality test below succeed once both axes arrive; index 7 wraps to 0.
        if(animator.CurrentClip.name == "Idle"){
            var xStep = Mathf.MoveTowards(transform.localPosition.x, point[nextPos].x, 3f * Time.deltaTime);
            var yStep = Mathf.MoveTowards(transform.localPosition.y, point[nextPos].y, 3f * Time.deltaTime);
            transform.localPosition = new Vector3(xStep, yStep, 0);
            if (transform.localPosition == point[nextPos]) {
                if (nextPos == 7) {
                    nextPos = 0;
                }else {
                    ++nextPos;
                }
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.name == "Shield" || collider.gameObject.tag == "DamagePiece") {
            Die();
        }else if (collider.gameObject.name == "Mop") {
            if(mop.GetMopStatus() == MopStatus.damaged){
                Die();
            }else{
                if(!mop.GetIsKicked()) {
                    animator.Play("Attack");
                    animator.AnimationCompleted = AttachAnimation;
                    collider.gameObject.SendMessage("EnemyDamage");
                    GameAudio.SFXPlay(GameAudio.SfxEnemyAttack, false, 0.8f);
                    missionManagerScript.DamageCount(enemyType);
                }
            }
        }
    }
    void Die() {
        // Disabling the collider both stops Swim in Update and prevents further trigger hits while
        // dying.
        GetComponent<Collider2D>().enabled = false;;
        animator.Play("Killed");
        killedParticle.Play();
        GameAudio.SFXPlay(GameAudio.SfxKilled, false, 0.8f);
        animator.AnimationCompleted = AttachAnimation;
        missionManagerScript.EnemiesCount(enemyType);
    }
    void AttachAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
        if(clip.name == "Killed"){
            animator.AnimationCompleted = null;
            StartCoroutine("AlphaEffect");
        }else {
            animator.Play("Idle");
        }
    }
    IEnumerator AlphaEffect () {
        float alpha = 255;
        // Alpha steps down from 255 by 25.5 every 0.005 seconds: 255, 229.5, ... 0 takes eleven
        // steps, the last leaving the sprite fully transparent.
        while(alpha >= 0) {
            yield return new WaitForSeconds(0.005f);
            sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha / 255f);
            alpha = alpha - 25.5f;
        }
    }
    void SetRestart() {
        // Runs every frame of the restart status; a live enemy returns early, while a killed one
        // re-runs Start, which re-enables the collider, restores full opacity and replays Idle.
        if(GetComponent<Collider2D>().enabled == true && mop != null){
            return;
        }
        Start();
    }
}
