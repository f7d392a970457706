//====================================================================================
//
// Purpose: Interactions with final menu objects
//          
// Procedures: Level 1
//
//====================================================================================
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

/// <summary>
/// Class final menu script.
/// </summary>
public class FinalMenuScript : MonoBehaviour {
	//Sprite do background com transparência para ficar por trás do menu
	private GameObject backgroundSprite;
	//Menu de vitoria com a imagem do Mop e as opções de continuar
	private GameObject endMenu;
	//Menu da lista de objetivos contendo os objetivos da missão e o botão para ir para o próximo level
	private GameObject objectivesList;
	//Codigo do sprite do botão de próximo level
	private tk2dSprite nextButton;
	//Objeto do script para puxar códigos da missão.
	private MissionManagerScript missionManagerScript;
	//Variável para verificar se o menu ta ativo
	private bool isShown;
	//Objeto da Nuvem
	private GameObject cloud;
	//Verifica se tem nuvem indo embora
	private bool goBossMission;
	//Verifica se o botao foi pressionado
	private bool isButtonPress;
	//Variavel do código utilizado para chamar o painel de Anúncios do Admob
	private InterstitialAd interstitial;
	//Id of the interstitial's ad unit, set on the scene's object
	public string adUnitId;

	/// <summary> 
	/// Metódo da unity executado apenas uma vez no inicio do GameObject na cena. 
	/// </summary>
	void Start() {
		// This path (Cameras > CameraInterface > BackgroundGameMenu) has to exist in every mission
		// scene.
		backgroundSprite = GameObject.Find("Cameras").transform.FindChild("CameraInterface").transform.FindChild("BackgroundGameMenu").gameObject;
		//Coloca a a variável como falsa para indicar que o menu não ta sendo exibido inicialmente
		isShown = false;
		//Busca o script do gerente da missão para pegar alguns dados que não tem como pegar de alguma outra forma
		missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
		//Busca a GameObject do menu de vitoria
		endMenu = transform.FindChild("EndMenu").gameObject;
		//Busca o Gameobject da lista de objetivos
		objectivesList = transform.FindChild("ObjectivesList").gameObject;
		//Busca o sprite do botão de próximo level
		nextButton = endMenu.transform.FindChild("NextButton").GetComponent<tk2dSprite>();
		//Coloca o texto da misssão para exibir qual missão foi concluída
		endMenu.transform.FindChild("MissionText").GetComponent<tk2dTextMesh>().text = Localization.GetText("MissionKey") + " " + GlobalVariables.Zone + "-" + GlobalVariables.Mission;
		//Busca o GameObject da nuvem
		cloud = GameObject.Find("Cloud");
		//Está com valor falso até detectar se o botão da tela apertado ou não
		isButtonPress = false;
		//Chama a função RequestInterstitial depois de meio segundo
		Invoke("RequestInterstitial", 0.5f);
	}

	/// <summary> 
	/// Metódo da unity executado varias vezes na cena baseado nos frame da maquina onde ele está rodando. 
	/// </summary>
	void Update() {
		//Vê se a missão finalizou e o menu nao suba
		if(MissionManagerScript.missionStatus == MissionStatus.isFinished && isShown == false) {
			//Coloca isShown = true para ele não entrar nesse teste novamente indicando que o menu já apareceu
			isShown = true;
			//Chama o método que mostra os objetivos
			ShowObjectives();
			//Mostra o anúncio, se um carregou
			StartCoroutine("ShowAds");
			//Vê se a missão foi finalizada
		} else if(MissionManagerScript.missionStatus == MissionStatus.isFinished && Input.GetKeyUp(KeyCode.R)) {
			//Toca o audio se precionar
			GameAudio.SFXPlay(GameAudio.SfxContinue);
			//Chama o método que faz o game recomeçar
			SendMessage("RestartGame");
		} else if(MissionManagerScript.missionStatus == MissionStatus.isFinished && Input.GetKeyUp(KeyCode.L)) {
			//Toca o audio se precionar
			GameAudio.SFXPlay(GameAudio.SfxContinue);
			//Chama o método que volta para a escolha de missões
			SendMessage("BackToLevels");
		}  else if(goBossMission) {
			//Faz a nuvem ir para direita para sair da tela
			cloud.transform.position = Vector3.MoveTowards(cloud.transform.position, new Vector3(190.7f, cloud.transform.position.y, cloud.transform.position.z), 10.0f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Método responsavel por mostrar a lista de objetivos ou as nuvens no fim da missão.
	/// </summary>
	private void ShowObjectives() {
		//Vê se os códigos do nivel 5-10 estão sendo executados, pois são diferentes dos outros pois tem que colocar a nuvem no fim da missão
		if(GlobalVariables.Zone == 5 && GlobalVariables.Mission == 10) {
			// Mission 5-10 is split across scenes named by exact string: screen 1 shows the
			// objectives after 3 s, screen 3 shows clouds after 6 s, and any other screen shows
			// nothing.
			if(Application.loadedLevelName == "Level_5_10_1 R") {
				// ShowObjectivesList runs through Invoke, so the method name string has to stay
				// the same as the method.
				Invoke("ShowObjectivesList", 3.0f);
			}
			//Na level 5-10 tela 3 mostra as nuvens
			else if(Application.loadedLevelName == "Level_5_10_3 R") {
				// On this screen the clouds start the transition and no objectives list appears.
				Invoke("ShowClouds", 6.0f);
			}
		} 
		//Caso seja alguma outra missão
		else {
			//Faz aparecer a lista de objetivos e alista de missões.
			Invoke("ShowObjectivesList", 6.0f);
		}
	}

	/// <summary>
	/// Método que mostra a lista de objetivos e verifica se pode ir ou não para o próximo level.
	/// </summary>
	private void ShowObjectivesList() {
		//Ativa o gameobject chamado BackgroundMenu para ele ficar atrás do menu de vitória mas na frente de tudo no cenário para deixar um
		//fundo um pouco mais escuro para melhor visualização da lista de objetivos.
		backgroundSprite.SetActive(true);
		//Manda carregar as informações do layout do nivel atual comparar se o botão de próximo level deve ficar ativo ou não
		objectivesList.SendMessage("LoadInfo");
		//Pega a animation e Executa a animação para mover o board até a tela principal
		objectivesList.GetComponent<Animation>().Play("ObjectivesListEnterAnimation");
		//Executa o método NextMissionButton, caso o usuário tenha pego os 50% dos objetivos o botão fica ativo
		NextMissionButton();
		//Toca o som do menu aparecendo
		GameAudio.SFXPlay(GameAudio.SfxObjectivesList, false, 0.8f);
	}

	/// <summary>
	/// Método responsavel por dar o botão de next level caso o player tenha pegado 50% dos objetivos
	/// </summary>
	private void NextMissionButton() {
		//Pega do gerente de missoes a zona da missão que está sendo executada
		int zone = missionManagerScript.GetZone();
		//Pega do gerente de missoes a missão da missão que está sendo executada
		int mission = missionManagerScript.GetMission();
		//Pega do gerente de missoes a quantidades de objetivos existente na missão que está sendo executada
		float objectivesCount = missionManagerScript.GetObjectives();
		//Cria variavel para armazenar número de objetivos que o player fez
		float objectivesDoneCount = 0.0f;
		//Faz um loop para pegar a quatidade de objetivos feitos pelo player
		for (int i = 1; i <= objectivesCount; i++) {
			//Pega os PlayerPrefs do estado do objetivo
			if(PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + zone + "M" + mission + "O" + i + "S") == 1) {
				//Coloca mais um na quantidade de objetivos feitos
				objectivesDoneCount++;
			}
		}
		//Calcula a porcetagem de objetivos feitos pelo player
		float percentage = (objectivesDoneCount / objectivesCount) * 100;
		//Vê se a porcentagem de objetivos foi maior que 50%
		if(percentage >= 50.0f) {
			//Ativa o colisor do botão de próximo level para ele poder ser clicado pelo mouse
			nextButton.gameObject.GetComponent<Collider2D>().enabled = true;
			//Coloca a cor do sprite com opacidade de 100% indica que o botão está ativo e ja pode ser apertado
			nextButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		} else {
			//Desativa o colisor do botão para ele não ser clicado pelo mouse
			nextButton.gameObject.GetComponent<Collider2D>().enabled = false;
			//Coloca o botão um pouco apagado indicando que esse botão não ta ativo ainda.
			nextButton.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
	}

	/// <summary>
	/// Coroutine para voltar para a escolha de missões.
	/// </summary>
	private IEnumerator BackToLevels() {
		//Faz o botão de voltar para a escolha de missões funcionar apenas uma vez para ele não repetir o botão
		//caso o usuário aperta muitas vezes.
		if(isButtonPress == false) {
			//Boolean responsável por fazer o botão de voltar para a escolha de missões funcionar apenas uma vez para ele não repetir o botão
			//caso o usuário aperta muitas vezes.
			isButtonPress = true;
			//Pega a animação e Toca a animação de Fechar esse Menu e sair da tela
			objectivesList.GetComponent<Animation>().Play("ObjectivesListRightAnimation");
			//Pega a animação e Toca a animação de Fechar o menu de vitória e sair da tela
			endMenu.GetComponent<Animation>().Play("EndMenuLeftAnimation");
			//Espera 0.6 segundos para executa o código
			yield return new WaitForSeconds(0.6f);
			//Manda o SceneChangeManager trocar a cena para escolha de missões
			SceneChangeManager.LoadLevelsScene();
			//Coloca isFromGame como true para informa que a cena anterior era do gameplay
			MissionsSceneManager.isFromGame = true;
			//Coloca o estado do gerante de missões como nãoplaying, após levar o player para escolha de missões
			MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
		}
	}

	/// <summary>
	/// Coroutine responsável por fazer com que o botão do reiniciar a missão funcione.
	/// </summary>
	private IEnumerator RestartGame () {
		//Faz o botão de reiniciar a missão funcionar apenas uma vez para ele não repetir o botão
		//caso o usuário aperta muitas vezes.
		if(isButtonPress == false) {
			//Boolean responsável por fazer o botão de reiniciar a missão funcionar apenas uma vez para ele não repetir o botão
			//caso o usuário aperta muitas vezes.
			isButtonPress = true;
			//Pega a animação e Toca a animação de Fechar esse Menu e sair da tela
			objectivesList.GetComponent<Animation>().Play("ObjectivesListDownAnimation");
			//Pega a animação e Toca a animação de Fechar o menu de vitória e sair da tela
			endMenu.GetComponent<Animation>().Play("EndMenuUpAnimation");
			//Espera 0.6 segundos para executa o código
			yield return new WaitForSeconds(0.6f);
			// Button input is turned off through a controller found on the Cameras object before
			// the restart goes on.
			GameObject.Find("Cameras").GetComponent<AmazonFireTVController>().SendMessage("disableButtons");
			//Desativa o gameobject do fundo do menu
			backgroundSprite.SetActive(false);
			//Chama o restart do final menu
			SetRestart();
			//Chama o método de restart do mop.
			GameObject.Find("Mop").SendMessage("SetRestart");
			//Coloca isShown false para ele mostra o menu de vitória novamente e refaz todo o codigo como se fosse apenas um reset
			isShown = false;
		}
	}

	/// <summary>
	/// Coroutine responsável por fazer com que o botão de próximo level funcione.
	/// </summary>
	private IEnumerator ContinueGame () {
		//Faz o botão de próximo level funcionar apenas uma vez para ele não repetir o botão
		//caso o usuário aperta muitas vezes.
		if(isButtonPress == false) {
			//Boolean responsável por fazer o botão de próximo level funcionar apenas uma vez para ele não repetir o botão
			//caso o usuário aperta muitas vezes.
			isButtonPress = true;
			//Pega a animação e Toca a animação de Fechar esse Menu e sair da tela
			objectivesList.GetComponent<Animation>().Play("ObjectivesListLeftAnimation");
			//Pega a animação e Toca a animação de Fechar o menu de vitória e sair da tela
			endMenu.GetComponent<Animation>().Play("EndMenuRightAnimation");
			//Espera 0.6 segundos para executa o código
			yield return new WaitForSeconds(0.6f);
			//Verifica se é a fase 5-10 parte 1 para executar o código certo para levar o player para a fase 2
			if(Application.loadedLevelName == "Level_5_10_1 R") {
				// Screen 1 of 5-10 moves on through the clouds instead of loading the next level
				// directly.
				GameObject.Find("Clouds").SendMessage("ShowClouds");
				// The line after the if/else sets isLoading again, so this assignment only affects
				// the moment before it.
				MissionManagerScript.missionStatus = MissionStatus.isLoading;
			} else {
				//Manda o SceneManager trocar o level para o próximo
				SceneChangeManager.LoadNextLevel();
			}
			//Muda o estado do jogo para Loading para o background não aparecer na nova cena
			MissionManagerScript.missionStatus = MissionStatus.isLoading;
		}
	}

	/// <summary>
	/// Mostra as nuvens e coloca o jogo no estado de carregamento.
	/// </summary>
	private void ShowClouds() {
		// The Clouds object has to provide a ShowClouds receiver, or SendMessage reports that none
		// was found.
		GameObject.Find("Clouds").SendMessage("ShowClouds");
		// isLoading keeps the menu's Update from matching isFinished, so the menu does not open
		// again during the transition.
		MissionManagerScript.missionStatus = MissionStatus.isLoading;
	}

	/// <summary>
	/// Nothing calls this in the file.
	/// </summary>
	private void SaveData() {
	}

	/// <summary>
	/// Chama o método que volta o botão do próximo level para não enviar missõe errada.
	/// </summary>
	private void SetRestart() {
		//Coloca isButtonPress para false para ele não ficar preso la 
		isButtonPress = false;
		//Chama o código que arruma o botão caso a missão seja reiniciada em outro lugar
		objectivesList.SendMessage("SetRestart");
	}

	/// <summary>
	/// Start calls this through Invoke 0.5 s after startup; it asks the ad service for an
	/// interstitial.
	/// </summary>
	private void RequestInterstitial() {
		interstitial = new InterstitialAd(adUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// Corrotina que espera um segundo e mostra o anúncio, se ele carregou.
	/// </summary>
	private IEnumerator ShowAds() {
		yield return new WaitForSeconds(1.0f);
		if(interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
}
