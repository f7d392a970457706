//====================================================================================
//
// Purpose: control the cameras that follow mop and terrain elements
//          
// Procedures: Level 2
//
//====================================================================================
using UnityEngine;
/// <summary>
/// Class to control the main camera.
/// </summary>
public class CamerasScript : MonoBehaviour{
	
	//Camera principal
	private tk2dCamera mainCamera;
	//Camera de efeitos de distancia de fundo
	private tk2dCamera backCamera;
	//Camera de efeitos de distancia de frente
	private tk2dCamera frontCamera;
	//Objeto do Mop
	private GameObject mop;
	//Script do mop
	private MopScript mopScript;
	//Object of recycle base tha can be broken or recycle base
	private GameObject recycleBase;
	//Tempo que a camera espera antes de executa um movimento
	private float cameraTime;

	/// <summary> 
	/// Funçao da unity para executar antes da cena ser criada 
	/// </summary>
	void Awake()
	{
	}
	
	/// <summary> 
	/// Unitys function to start a object only one time. 
	/// </summary>
	void Start() {
		// All three cameras are found by child name under this object; every zoom change later
		// keeps them in step with one another.
		mainCamera = transform.FindChild("MainCamera").GetComponent<tk2dCamera>();
		backCamera = transform.FindChild("BackCamera").GetComponent<tk2dCamera>();
		frontCamera = transform.FindChild("FrontCamera").GetComponent<tk2dCamera>();
		mop = GameObject.Find("Mop");
		mopScript = mop.GetComponent<MopScript>();
		recycleBase = GameObject.FindGameObjectWithTag("RecycleBase");
		// -1 stands for "no fall speed worked out yet"; FallingCamera recomputes whenever it sees
		// this value.
		cameraTime = -1.0f;
	}
	
	/// <summary> 
	/// Unitys function that update the gameobject in every frames. 
	/// </summary>
	void Update() {
		switch(MissionManagerScript.missionStatus) {
		case MissionStatus.isRestarted:
			SetRestart();
			break;
		}
	}
	
	/// <summary> 
	/// Unitys function that executed before each frame when the game run in any device 
	/// </summary>
	void FixedUpdate() {
		// The camera moves in FixedUpdate, so each Lerp step of 0.05 happens per physics tick and
		// not per rendered frame.
		MoveCamera();
	}

	///<summary>
	/// Metódo para mover a camera de acordo com os movimentos do boneco
	/// </summary>
	void MoveCamera() {
		// The Mop may not exist yet, or may have been destroyed; SetRestart finds it again during
		// a restart.
		if(mop == null) {
			return;
		}
		switch (mopScript.GetMopStatus()) {
			// Each Mop state picks its own target offset and zoom; new MopStatus values fall
			// through to the default terrain or platform handling.
			case MopStatus.isCrashing:
			CrashingCamera();
			break;
			//Movimento de camera quando o Mop está escalando
			case MopStatus.isAttackingInWater:
			case MopStatus.isClimbing:
			case MopStatus.isFloating:
			case MopStatus.isJumpingWall:
			case MopStatus.isWaterStumbling:
			case MopStatus.isSwimming:
			ClimbingCamera();
			break;
			//Movimento de camera quando o Mop está usando a habilidade de recyclagem
			case MopStatus.isExploiting:
			ExploitingCamera();
			break;
			//Movimento de camera quando o Mop está caindo
			case MopStatus.isFalling:
			FallingCamera();
			break;
			//Quando Mop estiver andando penduradp
			case MopStatus.isHanging:
			PlatformCamera();
			break;
			//Quando Mop estiver parado em estado idle
			case MopStatus.isIdle:
			// An idle Mop on a platform is followed at its own height (y + 0), but on the ground
			// the camera sits 3 units higher.
			if(mopScript.GetCurrentCollider() == "Platform"){
				IdlePlatformCamera();
			}else {
				IdleTerrainCamera();
			}
			break;
			//Quando o Mop estiver cumprimentado
			case MopStatus.isSaluting:
			MopSalutingCamera();
			break;
			//Quando o Mop estiver deslizando
			case MopStatus.isFlying:
			case MopStatus.isSliding:
			SlidingCamera();
			break;
			//Quando o mop está normal
			default: 
				//Testa se o mop está entrando na nave
				if(mopScript.GetEnteringBase()) {
				// Entering the base comes before the collider check, so the platform and terrain
				// cameras are not used while the Mop goes in.
				EnterBaseCamera();
				} else {
					//Test to see if mop is walking in platform
					if(mopScript.GetCurrentCollider() == "Platform") {
						// The surface name is compared as a string; renaming the collider surface
						// changes which camera is used.
						PlatformCamera();
					}else {
						// TerrainCamera also resets cameraTime to -1, so the next fall works out
						// its speed again.
						TerrainCamera();
					}
				}
			break;
		}
	}

	///<summary>
	/// Metódo que apenas verifica se o mop está na cena
	/// </summary>
	void MoveCamera2() {
		// Only returns early; it moves nothing.
		if(mop == null) {
			return;
		}
	}

	///<summary>
	///Método para mover a camera para o estado de entrar na base
	/// </summary>
	private void EnterBaseCamera() {
		//Vê se o objeto da reciclagem é a base quebrada para não permitir que
		//o Mop entre dentro da base quebrada
		if(recycleBase.name == "BrokenRecycleBase") {
			//Executa a camera normal com o boneco na ultima posição andando
			TerrainCamera();
		} else {
			//Temporary variable to saveX position of recycle base
			float x = -3.75f;
			//Temporary vairable to save y position of recycle base
			float y = 2.0f;
			//Se a base estiver virada para o outro lado muda a posição
			//da camera para o outro lado da base
			if(recycleBase.transform.localScale.x == -1) {
				// A base mirrored with scale x == -1 puts the camera 3.75 units on the other side;
				// the comparison is an exact float match.
				x = 3.75f;
			} 
			//Muda o zoom da camera
			mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.15f, 0.05f);
			// Back and front cameras copy the main zoom after the Lerp, so all three stay
			// identical.
			backCamera.ZoomFactor = mainCamera.ZoomFactor;
			frontCamera.ZoomFactor = backCamera.ZoomFactor;
			//Muda a posição da camera de acordo com a posição da base no eixo X
			float x2 = Mathf.Lerp(transform.position.x, recycleBase.transform.localPosition.x + x, 0.05f);
			//Mudar a câmera para ficar 2 acima da base no eixo Y
			float y2 = Mathf.Lerp(transform.position.y, recycleBase.transform.localPosition.y + y, 0.05f);
			//Colocar a camera na posição final
			transform.position = new Vector3(x2, y2, -10.0f);
		}
	}

	///<summary>
	///Método para mover a camera para o estado de saulting.
	/// </summary>
	private void MopSalutingCamera() {
		// Default salute framing: zoom 2.5, with the camera 1.75 left of the Mop and 0.5 above it.
		float zoom = 2.5f; 
		float x,y;
		x = -1.75f;
		y = 0.5f;
		// At the broken base the camera zooms out less and moves to x +4.5, y +2; the aspect test
		// picks 1.7 for screens of 16:9 (about 1.78) or wider, and 1.4 for narrower ones.
		if(recycleBase.name == "BrokenRecycleBase") {
			//Camera para proporção 16:9 ou maior
			if(mainCamera.ScreenCamera.aspect >= 1.7f) {
				// A wider screen shows more, so the larger zoom still frames the scene.
				zoom = 1.7f;
			} else {
				zoom = 1.4f;
			}
			//Quando a base está quebrada muda a posição da camera em x e y
			x = 4.5f;
			// The left-facing override below still replaces x with +1.75 and ignores this 4.5.
			y = 2.0f;
		}
		//Muda o zoom da camera
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, zoom, 0.05f);
		// The zoom is copied so the parallax layers scale together with the main camera.
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		//Muda a posição da camera de acordo com a posição do mop no eixo X
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x + x, 0.05f);
		//Verifica se o mop está olhando para esquerda
		if(!mopScript.GetMopIsLookingRight()) {
			//Quando o mop estiver olhando para esquerda
			//a camera fica um pouco a frente dele no eixo X.
			x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x + 1.75f, 0.05f);
		}
		//Muda a posição da camera de acordo com a posição do mop no eixo Y
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y + y, 0.05f);
		//Colocar a camera na posição final
		transform.position = new Vector3(x2, y2, -10.0f);
	}
	
	///<summary>
	///Método para mover a camera para o estado de escalar corda ou parede.
	/// </summary>
	private void ClimbingCamera() {
		//Colocar a camera para ficar mais distante no zoom
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.9f, 0.05f);
		// Climbing and water states share one framing: zoomed out to 0.9, with a slower follow of
		// 0.025 per tick.
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		//Movimentar a camera junto com o mop no eixo X com uma pequena delay para acompanha a velocidade dele.
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x, 0.025f);
		//Movimentar a camera junto com o mop no eixo Y com uma pequena delay para acompanha a velocidade dele.
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.025f);
		//Coloca a camera na posição final.
		transform.position = new Vector3(x2, y2, -10.0f);
	}

	///<summary>
	///Método para mover a camera para o estado de crashing do mop.
	///</summary>
	private void CrashingCamera() {
		// The crash camera leads 4 units in the facing direction with a faster x follow of 0.075.
		float x2;
		if(mopScript.GetMopIsLookingRight()) {
			//Quando o mop está olhando para direita puxa a camera em X +4 na camera.
			x2 = 4.0f;
		} else {
			//Quando o mop está olhando para esquerda puxa a camera em X -4 na camera.
			x2 = -4.0f;
		}
		//Movimentar a camera junto com o mop no eixo X, Y fica na posição da qual a camera parou antes do mop crashar.
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x + x2, 0.075f);
		// Lerp between a value and itself returns that value, so y stays exactly where it was
		// during a crash.
		float y = Mathf.Lerp(transform.position.y, transform.position.y, 0.05f);
		//Coloca a camera na posição final.
		transform.position = new Vector3(x, y, -10.0f);
	}

	///<summary>
	///Método para mover a camera para o estado de deslizar ou voar.
	///</summary>
	private void SlidingCamera() {
		//Colocar a camera para ficar mais distante no zoom
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.8f, 0.05f);
		// The slide and flight view leads 2 units to the right whatever the facing.
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		//Movimentar a camera um pouco na frente do mop
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x + 2.0f, 0.05f);
		//Movimentar a camera junto com o mop no eixo Y
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.05f);
		//Colocar a camera na posição final
		transform.position = new Vector3(x2, y2, -10.0f);
	}

	///<summary>
	///Método para mover a camera para o estado de exploiting.
	///</summary>
	private void ExploitingCamera() {
		//Colocar a camera para ficar mais distante na visão
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 2.0f, 0.05f);
		// Zoom 2.0 brings the camera in tight on the Mop during exploiting.
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		//Movimentar a camera junto com o mop no eixo X
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x, 0.05f);
		//Movimentar a camera junto com o mop no eixo Y
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.05f);
		//Colocar a camera na posição final.
		transform.position = new Vector3(x2, y2, -10.0f);
	}

	///<summary>
	///Método para mover a camera para o estado de idle.
	///</summary>
	private void IdleTerrainCamera() {
		//Colocar a camera para ficar mais distante na visão
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, 0.1f);
		// Idle follows at 0.1 per tick, twice the walking rate, so the view settles faster.
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		//Move a camera para o final no eixo X em direção ao lado do mop
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x + 4.0f, 0.1f);
		//Sempre coloca a camera mais alta do mop no eixo Y
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y + 3.0f, 0.1f);
		//Coloca a camera na posição final
		transform.position = new Vector3(x2, y2, -10.0f);
		// Resetting here means a fall that starts from idle measures its height again.
		cameraTime = -1.0f;
	}

	///<summary>
	///Método para mover a camera para o estado de idle quando ele está na plataforma.
	///</summary>
	private void IdlePlatformCamera() {
		//Ajusta o zoom da camera
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, 0.1f);
		// Zoom and follow rate match the idle terrain camera; only the y offset differs.
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		//Fica sempre na frente do mop.
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x + 4.0f, 0.1f);
		//Fica sempre no nivel que o mop estiver.
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.1f);
		//Coloca os modificações em x2 e y2 na camera principal
		transform.position = new Vector3(x2, y2, -10.0f);
		//Deixa o tempo da camera em -1 para ele atualiza novamente depois dele executa o estado falling
		cameraTime = -1.0f;
	}

	/// <summary>
	/// Coloca a camera no estado padrão na parte terrestre do mapa.
	/// </summary>
	private void TerrainCamera() {
		// The horizontal lead of 4 units flips with facing, so more of the level is shown ahead of
		// the Mop.
		float x;
		//Se o player está virado para direita
		if(mopScript.GetMopIsLookingRight()) {
			x = 4.0f;
		} 
		//Caso o player esteja virado para esquerda
		else {
			x = -4.0f;
		}
		//Colocar a camera para ficar mais distante no zoom
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, 0.05f);
		// Zoom eases toward 1.0 at 5% of the remaining gap per tick: from 2.0 the first step gives
		// 1.95.
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		//Coloca a camera um pouco na frente do player
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x + x, 0.05f);
		//Movimentar a camera junto com o mop no eixo Y
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y + 3.0f, 0.05f);
		//Coloca a camera na posição final
		transform.position = new Vector3(x2, y2, -10.0f);
		//Mantêm a camera com o tempo negativo
		cameraTime = -1.0f;
	}

	/// <summary>
	/// Coloca a camera no estado padrão quanda a camera está em cima de uma plataforma.
	/// </summary>
	private void PlatformCamera() {
		// This is the same as TerrainCamera except there is no +3 vertical offset.
		float x;
		//Se o mop está virado para direita
		if(mopScript.GetMopIsLookingRight()) {
			x = 4.0f;
		} 
		//Caso esquerda
		else {
			x = -4.0f;
		}
		//Colocar a camera para ficar mais distante no zoom
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, 0.05f);
		// The zoom is kept in step across the three cameras as in the other states.
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		//Coloca a camera um pouco na frente do mop
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x + x, 0.05f);
		//Movimentar a camera junto com o mop no eixo Y
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.05f);
		//Coloca a camera na posição final
		transform.position = new Vector3(x2, y2, -10.0f);
		//Mantêm a camera com o tempo negativo
		cameraTime = -1.0f;
	}

	///<summary>
	///Método para mover a camera para o estado de ataque do inimigo que pula.
	///</summary>
	private void JumpingEnemyCamera() {
		//Mantém a camera na posição atual no eixo X
		float x2 = transform.position.x;
		//Mantém a camera na posição atual no eixo Y
		float y2 = transform.position.y;
		//Colocar a camera na posição final
		transform.position = new Vector3(x2, y2, -10.0f);
	}

	///<summary>
	///Método para mover a camera para o estado de caindo.
	///</summary>
	private void FallingCamera() {
		//Configura a camera de acordo com o que a camera ta em baixo do Player
		if(cameraTime == -1.0f) {
			// The ground distance is measured once per fall, on the first falling tick after some
			// other state has reset cameraTime.
			GetCameraTime();
		}
		// The direction of the lead follows the Mop's facing, the same as on the ground.
		float x;
		//Se o player está virado para direita
		if(mopScript.GetMopIsLookingRight()) {
			x = 4.0f;
		} 
		//Caso o player esteja virado para esquerda
		else {
			x = -4.0f;
		}
		//Coloca a camera um pouco na frente do mop
		float x2 = Mathf.Lerp(transform.position.x, mop.transform.position.x + x, 0.05f);
		//Deixa a camera mostrando o mop caindo
		float y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.1f);
		//Movimenta a camera de acordo com a velocidade do mop no eixo Y
		if(mop.GetComponent<Rigidbody2D>().velocity.y != 0) {
			// The Lerp factor is the falling speed divided by -100: at a y velocity of -10 the
			// camera covers 10% of the gap per tick, so a faster fall is followed more tightly. A
			// rising Mop gives a negative factor, and Lerp clamps that to 0.
			y2 = Mathf.Lerp(transform.position.y, mop.transform.position.y, mop.GetComponent<Rigidbody2D>().velocity.y / -100.0f);
		}
		//Coloca todas as alterações nas variáveis da câmera
		transform.position = new Vector3(x2, y2, -10.0f);
	}

	///<summary>
	///Método para calcular a altura da camera baseado na altura do chão
	///</summary>
	private void GetCameraTime() {
		//Cria o raio para saber qual é o nivel que o player está em relação ao chão
		RaycastHit2D hit = Physics2D.Raycast(new Vector2 (mop.transform.position.x, mop.transform.position.y - 0.51f), -Vector2.up * 100);
		//Testa se o raio tocou no chão
		if(hit) {
			//Cria o raio somente para ser visto no Debug do Unity não tem nada haver com as técnicas desse script
			Debug.DrawRay(new Vector2 (mop.transform.position.x, mop.transform.position.y - 0.51f), -Vector2.up * 100, Color.yellow);
			//Calcula o valor absoluto da altura da camera em relação ao raio e a posição do mop no eixo Y
			float value = Mathf.Abs(hit.point.y - mop.transform.position.y);
			//Se o valor da altura for menor que 1 faz ele acompanhar o mop rapidamente
			if(value < 1.0f) {
				// The height is put into bands 1 unit wide: 0.5 gives 0.01 and 3.2 gives 0.04;
				// from 9 up the value is capped at 0.1. FallingCamera reads this only to compare
				// it with -1.
				cameraTime = 0.01f;
			} 
			//Se for entre 1 até 2 coloca ele acompanhar um pouco mais que o anterior
			else if(value < 2.0f) {
				cameraTime = 0.02f;
			} 
			//Até 3 mais lento ainda
			else if(value < 3.0f) {
				cameraTime = 0.03f;
			}
			//Até 4 mais lento ainda
			else if(value < 4.0f) {
				cameraTime = 0.04f;
			} 
			//Até 5 mais lento ainda
			else if(value < 5.0f) {
				cameraTime = 0.05f;
			} 
			//Até 6 mais lento ainda
			else if(value < 6.0f) {
				cameraTime = 0.06f;
			} 
			//Até 7 mais lento ainda
			else if(value < 7.0f) {
				cameraTime = 0.07f;
			}
			//Até 8 mais lento ainda
			else if(value < 8.0f) {
				cameraTime = 0.08f;
			} 
			//Até 9 mais lento ainda
			else if(value < 9.0f) {
				cameraTime = 0.09f;
			} 
			//Maior que 9
			else {
				cameraTime = 0.1f;
			}
		}
	}

	///<summary>
	///Método para pegar a posição da base
	///</summary>
	private void GetRecycleBasePosition() {
	}

	///<summary>
	///Método para restarta o script
	///</summary>
	private void SetRestart() {
		//Caso o mop já tenha sido colocado na cena não faz o restart
		if(mop != null) {
			// The Mop is only looked up again if the reference has been lost, for example because
			// the object was destroyed.
			return;
		}
		// This assumes a GameObject named Mop exists again by the time of the restart; if it does
		// not, the next line fails.
		mop = GameObject.Find("Mop");
		// The script reference is refreshed together with the object so that MoveCamera uses the
		// same Mop.
		mopScript = mop.GetComponent<MopScript>();
	}
}
