/*
 * Repeatedly fires a shot that slides left from its start, damages the mop on contact unless the
 * shield power-up is active or the mop is being kicked, then fades and relaunches. Start leaves it
 * hidden and disabled, so the first MoveShoot call launches it. Within MoveShoot the renderer's
 * enabled state is the only flag that tells a flying shot from one waiting to relaunch.
 */
using UnityEngine;

public class SpitterScript : MonoBehaviour {
    private MissionManagerScript missionManagerScript;
    private MopScript mop;
    public EnemyType enemyType;
    private tk2dSprite sprite;
    private MeshRenderer meshRenderer;
    private Collider2D collider2d;
    private ParticleSystem idleParticle;
    private ParticleSystem moveParticle;
    private float finalPosition;
    /// <summary>
    /// Travel length before fading; finalPosition is its negation, so the default 1 makes the shot
    /// fade once x drops below -1.
    /// </summary>
    public float distance = 1;
    private AudioSource audioSource;

    void Start() {
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
        missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
        sprite = GetComponent<tk2dSprite>();
        meshRenderer = GetComponent<MeshRenderer>();
        collider2d = GetComponent<Collider2D>();
        idleParticle = transform.FindChild("IdleParticleSystem").GetComponent<ParticleSystem>();
        moveParticle = transform.FindChild("MoveParticleSystem").GetComponent<ParticleSystem>();
        audioSource = GetComponentInParent<AudioSource>();
        meshRenderer.enabled = false;
        collider2d.enabled = false;
        idleParticle.Stop();
        moveParticle.Stop();
        finalPosition = distance * -1;
    }
    void Update() {
        if(GameAudio.isSFXMute == true) {
             audioSource.mute = true;
        }else{
            audioSource.mute = false;
        }
        // Every status except paused and restarted keeps the shot moving.
        switch(MissionManagerScript.missionStatus) {
            case MissionStatus.isPaused:
                break;
            case MissionStatus.isRestarted:
                SetRestart();
                break;
            default:
                MoveShoot();
                break;
        }
    }
    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.name == "Mop" && mop.GetPowerUpActive() != PowerUpActive.Shield && mop.GetIsKicked() == false) {
            mop.SendMessage("EnemyDamage");
            missionManagerScript.DamageCount(enemyType);
        }
    }
    void MoveShoot() {
        if(meshRenderer.enabled == true) {
            // At 5 units per second a shot launched from x -0.5 passes -1 after about 0.1 seconds.
            // From then on the collider is off and alpha falls by 0.1 per frame, not per second,
            // so the fade length depends on frame rate. Once alpha is no longer positive the
            // renderer is hidden and the next frame relaunches.
            transform.localPosition = new Vector2(transform.localPosition.x - 5f * Time.deltaTime, transform.localPosition.y);
            if(transform.localPosition.x < finalPosition) {
                collider2d.enabled = false;
                idleParticle.Stop();
                moveParticle.Stop();
                if(sprite.color.a > 0) {
                    sprite.color = new Color(1f, 1f, 1f, sprite.color.a - 0.1f);
                }else{
                    meshRenderer.enabled = false;
                }
            }
        }else{
            sprite.color = new Color(1f, 1f, 1f, 1f);
            meshRenderer.enabled = true;
            collider2d.enabled = true;
            idleParticle.Play();
            moveParticle.Play();
            // The relaunch resets only x, keeping the current y.
            transform.localPosition = new Vector2(-0.5f, transform.localPosition.y);
            audioSource.Play();
        }
    }
    void SetRestart() {
        if(mop != null) {
            return;
        }
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
    }
}
