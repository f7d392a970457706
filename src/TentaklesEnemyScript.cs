//====================================================================================
//
// Purpose: Tentakles enemy functions and data includes:
//          Detect collision between player and enemy, and if it colide with shield or
//          other valids piece break enemy
//          
// Procedure Level 1
//
//====================================================================================
using UnityEngine;
using System.Collections;
/// <summary>
/// Class for control the Tentakles enemy. 
/// </summary>
public class TentaklesEnemyScript : MonoBehaviour {

	//Objeto para guardar o script do gerente de missões
	private MissionManagerScript missionManagerScript;
	//Objeto para guardar o script do player Mop
	private MopScript mop;

	//Tipo de inimigo usado para saber como ele foi morto pelo player
	public EnemyType enemyType;
	//Animator do sprite do inimigo.
	private tk2dSpriteAnimator animator;
	//Sprite usado para mudar a cor
	private tk2dSprite sprite;

	//Se pode altera a velocidade do inimigo para ele poder nadar
	//para cima
	private bool canSwim;
	//Se ele está nadando para cima ou afundando
	private bool isSwimming;

	//Particula de jorrar água quando o inimigo morre.
	private ParticleSystem killedParticle;

	/// <summary> 
	/// Metódo da unity executado apenas uma vez no inicio do GameObject na cena. 
	/// </summary>
	void Start()
	{
		//Busca o script do gerente da missão
		missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
		//Busca o script do player Mop
		mop = GameObject.Find("Mop").GetComponent<MopScript>();
		//Coloca o boneco na posição da fase
		transform.localPosition = new Vector2(0.0f,0.0f);
		//Ativa o collider do inimigo
		GetComponent<Collider2D>().enabled = true;
		//Deixa o rigidbody do boneco cinemático até a missão estar em andamento
		GetComponent<Rigidbody2D>().isKinematic = true;
		//Busca o animator do sprite do inimigo
		animator = transform.FindChild("AnimatedSprite").GetComponent<tk2dSpriteAnimator>();
		//Busca o sprite do infimigo para poder alterar a opacidade dele
		sprite = transform.FindChild("AnimatedSprite").GetComponent<tk2dSprite>();
		//Coloca a opacidade em 100 para o inimigo aparecer na fase
		sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		//Busca a particula de jorrar água
		killedParticle = transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();
		//Toca a animação padrão de quando o inimigo ta nadando
		animator.Play("Swimming");
		//Função Callback para quando uma animação for tocada, baseado no código tentar dar o tempo
		//de acordo com a animação tocada
		animator.AnimationCompleted = AttachAnimation;
		//Coloca isSwimming para true para poder executa o método de nadar nos frames certo
		isSwimming = true;
		//Coloca canSwim para  true já que o inimigo pode nadar inicialmente
		canSwim = true;
	}

	/// <summary> 
	/// Metódo da unity executado varias vezes na cena baseado nos frame da maquina onde ele está rodando 
	/// </summary>
	void Update() {

		// Each frame the mission status decides what the enemy does, so pause, restart and every
		// other state are handled here rather than by the physics engine.
		switch(MissionManagerScript.missionStatus) {
		case MissionStatus.isPaused:
			// While paused the body is made kinematic and its velocity cleared, so gravity cannot
			// move it and no earlier push carries over when play resumes.
			animator.Paused = true;
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<Rigidbody2D>().velocity = new Vector2 (0.0f, 0.0f);
			break;
		case MissionStatus.isPlaying:
			//se o animator estiver pausado de antes despausa ele
			if(animator.Paused) {
				// Pausing only sets animator.Paused, so the playing state has to clear it
				// explicitly or the swim frames would never advance again.
				animator.Paused = false;
			}
			//Se o inimigo não tiver morrido ainda pode atualizar os código de física dele
			if(GetComponent<Collider2D>().enabled) {
				// The collider doubles as the alive flag: Die turns it off, so a dead enemy stays
				// kinematic and stops swimming.
				GetComponent<Rigidbody2D>().isKinematic = false;
				//executa os métodos de física do inimigo.
				Swim();
			}
			break;
		// Restart is checked every frame that the status stays isRestarted; SetRestart returns
		// early for a living enemy, so only dead ones are rebuilt.
		case MissionStatus.isRestarted:
			//Da restart para inimigo caso ele tenha morrido antes.
			SetRestart();
			break;
		default:
			// Any other status (finished, loading, not playing) freezes the enemy in place the
			// same way a pause does, but leaves the animator running.
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<Rigidbody2D>().velocity = new Vector2 (0.0f, 0.0f);
			break;
		}
	}
	
	/// <summary> 
	/// Metódo da unity executado antes de renderizar cada frame da cena e por isso independentes da maquina 
	/// </summary>
	void FixedUpdate() {

	}

	/// <summary> 
	/// Método para fazer o inimigo nadar para cima e afundar na água
	/// </summary>
	private void Swim()
	{
		//Se ele estiver subindo na água
		if(isSwimming) {
			//Cria o raio branco para ele poder detectar se ele tocou um elemento do cenario falso ou algum chão que ele pode passar por baixo
			RaycastHit2D hit = Physics2D.Raycast(new Vector2 (transform.position.x, transform.position.y + 0.52f), Vector2.up, 0.3f);
			//Cria o raio amarelo apenas para visualizar o raio quando nos estamos em modo de edição
			Debug.DrawRay(new Vector2 (transform.position.x, transform.position.y + 0.52f), Vector2.up * 0.3f, Color.yellow);
			//Vê se não achou nenhum objeto alvo
			if(hit == false) {
				//Vê se o animator está no frame certo para ele poder nadar para cima
				if(animator.CurrentFrame == 6 && canSwim) {
					//Coloca canSwim para false para ele não poder nadar novamente até estar em um frame certo
					canSwim = false;
					//Empurra o inimigo para cima
					GetComponent<Rigidbody2D>().velocity = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y + 6.0f);
				} 
				else if(animator.CurrentFrame == 1) {
					//Coloca canSwim para true para ele poder nadar novamente
					canSwim = true;
				}
				//Vê se a velocidade dele ta muito baixa para colocar a velocidade em Y para não ele afundar enquanto nada
				if(GetComponent<Rigidbody2D>().velocity.y < -0.01f) { 
					//Coloca a velocidade fixa em Y para ele ficar na velocidade certa
					GetComponent<Rigidbody2D>().velocity = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, -0.01f);
				}
			}
			//Se achou algum objeto alvo
			else {
				//retira a callback da animação da animator
				animator.AnimationCompleted = null;
				//Coloca canSwim para false para ele não nadar até poder novamente
				canSwim = false;
				//Coloca isSwimming para false para ele não nadar para cima mais já que ele la em cima
				isSwimming = false;
				//Toca a animação de caindo padrão.
				animator.Play("Falling");
				//Pega o componente colisor do boneco
				BoxCollider2D colliderTmp = GetComponent<Collider2D>() as BoxCollider2D;
				//Coloca o tamanho do collider para X e Y certo para ele colidir certo
				colliderTmp.size = new Vector2(2.5f, 1.3f);
				//Coloca a posição do colisor do boneco para X e Y certo para ele colidir certo
				colliderTmp.offset = new Vector2(0.01f, 0.23f); 
			}
		}
		//Se ele estiver caindo na água
		else {
			//Cria o raio branco para ele poder detectar se ele tocou um elemento do cenario falso ou algum chão para ele poder nadar para cima novamente
			RaycastHit2D hit = Physics2D.Raycast(new Vector2 (transform.position.x, transform.position.y - 0.52f), -Vector2.up, 0.1f);
			//Cria o raio amarelo apenas para visualizar o raio quando nos estamos em modo de edição
			Debug.DrawRay(new Vector2 (transform.position.x, transform.position.y - 0.52f), -Vector2.up * 0.1f, Color.yellow);
			//Vê se não achou nenhum objeto alvo
			if(hit == false) {
				//Vê se a velocidade está baixa para colocala no valor fixo
				if(GetComponent<Rigidbody2D>().velocity.y < -1.0f) {
					//Coloca a velocidade na velocidade fixa do person para poder ele ir para baixo
					GetComponent<Rigidbody2D>().velocity = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, -1.0f);
				}
			}
			//Se achou algum objeto alvo na frente dele
			else {
				//Coloca canSwim para true para ele poder subir na água novamente
				canSwim = true;
				//Coloca isSwimming para true para ele executa os métodos de movimento para cima na água
				isSwimming = true;
				//Toca a animação de nadando para cima
				animator.Play("Swimming");
				//Coloca a callback dos eventos da animator
				animator.AnimationCompleted = AttachAnimation;
				//Pega o componente colisor do boneco
				BoxCollider2D colliderTmp = GetComponent<Collider2D>() as BoxCollider2D;
				//Coloca o tamanho do collider para X e Y certo para ele colidir certo
				colliderTmp.size = new Vector2(1.3f, 2.01f);
				//Coloca a posição do colisor do boneco para X e Y certo para ele colidir certo
				colliderTmp.offset = new Vector2(0.01f, -0.135f);
			}
		}
	}

	/// <summary> 
	/// Método para detectar se teve alguma colisão entre o inimigo e outros elementos da fase. 
	/// </summary>
	/// <param name="collider">Collider do GameObject que colidiu</param>
	void OnTriggerEnter2D(Collider2D collider) {
		//Se o inimigo colidiu com o shield do Mop ou com uma peça que causa dano
		if(collider.gameObject.name == "Shield" || collider.gameObject.tag == "DamagePiece") {
			//Mata o inimigo
			Die();
		} 
		//Se colidiu com o boneco Mop
		else if(collider.gameObject.name == "Mop") {
			//pega o estado do boneco para ver se ele não tá correndo
			if(mop.GetMopStatus() == MopStatus.isRunning) {
				//Mata o inimigo se tá correndo
				Die ();
			} 
			//Se não tá correndo
			else if(mop.GetIsKicked() == false) {
				//Manda o Mop levar dano
				collider.gameObject.SendMessage("EnemyDamage");
				//Tocar de audio de ataque do inimigo
				GameAudio.SFXPlay(GameAudio.SfxEnemyAttack, false, 0.8f);
				//Contabiliza o liquido perdido pelo player
				missionManagerScript.DamageCount(enemyType);
			}
		}
	}

	/// <summary> 
	/// Método para matar o inimigo
	/// </summary>
	private void Die() {
		//Desativa a colisão do inimigo
		GetComponent<Collider2D>().enabled = false;
		//Toca a animação de morto
		animator.Play("Killed");
		//Particula para simular água jorrando o corpo do inimigo
		killedParticle.Play();
		//Toca som de matar inimigo para avisar o player
		GameAudio.SFXPlay(GameAudio.SfxKilled, false, 0.8f);
		//Coloca a callback da animation para chamar o método quando a animação terminar
		animator.AnimationCompleted = AttachAnimation;
		//Coloca a contabilidade do inimigo morto no gerente de missões
		missionManagerScript.EnemiesCount(enemyType);
		//Deixa a inimigo sem reação com o ambiente
		GetComponent<Rigidbody2D>().isKinematic = true;
		//Para a velocidade do inimigo caso ele ainda esteja se movendo
		GetComponent<Rigidbody2D>().velocity = new Vector2(0.0f, 0.0f);
	}

	/// <summary> 
	/// Função que é call back do animator que informa quando termina uma animação 
	/// </summary>
	/// <param name="sprite">Animator do objeto que tá chamando a callback</param>
	/// <param name="clip">Animation que terminou</param>
	private void AttachAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		//Se a animação de killed terminou ele retira a callback da animação e executa o efeito de transparência
		if(clip.name == "Killed") {
			//Retira a função callback da animação
			animator.AnimationCompleted = null;
			//Executa a coroutine de alpha do morto
			StartCoroutine("AlphaEffect");
		} 
		//Caso outra animação termine volta a tocar a animação de nadando
		else {
			// Every clip other than Killed loops back to Swimming, which keeps the frame counter
			// cycling so that Swim can see frame 6 for the next push.
			animator.Play("Swimming");
		}
	}

	/// <summary> 
	/// Coroutine para fazer o efeito de transparência no final da animação.
	/// </summary>
	private IEnumerator AlphaEffect() {
		//Variável para guardar o valor alpha 
		float alpha = 255;
		//Executa a animação enquanto a opacidade alpha for maior ou igual a 0
		while (alpha >= 0) {
			//Espera 5 milissegundos antes de executa o laço novamente
			yield return new WaitForSeconds(0.005f);
			//Aplica a cor branca com o valor do Alpha dividido por 255, por que o alpha no sprite vai de 0 a 1
			sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha / 255);
			//Diminui 25.5 da opacidade para ser executado na proxima vez
			alpha -= 25.5f;
		}
	}

	/// <summary> 
	/// Método para resetar os valores do inimigo para reusar o inimigo 
	/// </summary>
	private void SetRestart() {
		//Caso o inimigo esteja vivo e o Mop na cena não precisa reiniciar
		if(GetComponent<Collider2D>().enabled && mop != null) {
			// A living enemy with its Mop reference in place keeps its current position and state
			// through a restart; only a dead one, or one that has lost its Mop, runs Start again.
			return;
		}
		// Back to the swimming collider shape, which Start does not restore.
		BoxCollider2D colliderTmp = GetComponent<Collider2D>() as BoxCollider2D;
		colliderTmp.size = new Vector2(1.3f, 2.01f);
		colliderTmp.offset = new Vector2(0.01f, -0.135f);
		//Começa o inimigo novamente
		Start();
	}
}
