/*
 * Localizes the main game's interface from the device language. SelectLanguage runs from Awake and
 * can be called again later. It turns Application.systemLanguage into a row index, writes
 * translated text straight into the assigned UI Text components, and fills the hidden instance
 * strings used for stats labels and the stage name. It then copies one row of the names table into
 * the public static message strings, which other code can read without a reference to this
 * component. Every branch reads GameData.instance.pet.stage, so that object must exist before this
 * component wakes, and the English branch changes no Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour
{
	public SocialMedia socialUrl;

	/// <summary>
	/// SelectLanguage writes only to the Text fields paired with each panel; it never reads or
	/// changes the GameObject panel fields themselves.
	/// </summary>
	public GameObject startGamePanel;
	public Text startGamePanelText;
	public Text startGamePanelButton;

	public GameObject witnessPanel;
	public Text witnessPanelTitle;
	public Text witnessPanelText;
	/// <summary>
	/// Hidden from the Inspector, and every branch of SelectLanguage sets it, so an Inspector value
	/// would be replaced anyway. Each language's version ends with a space, so a value written
	/// after it reads as a separate word.
	/// </summary>
	[HideInInspector]
	public string witnessPanelString;

	public GameObject rewardPanel;
	public Text rewardPanelText;
	/// <summary>
	/// Every language's version contains exactly two # markers, the first before the exchanged
	/// witnesses and the second before the pieces, so a new translation should keep both in that
	/// order.
	/// </summary>
	[HideInInspector]
	public string rewardPanelString;

	public GameObject startMiniGamePanel;
	public Text startMiniGamePanelText;
	public GameObject confirmPlayMiniGameButton;

	public GameObject achievementsPanel;
	public Text achievementsPanelText;

	public GameObject IAPPanel;

	public GameObject removeAdsButton;
	public Text removeAdsBtnEnabledText;

	public GameObject alreadyPurchasedButtonAds;
	public Text removeAdsBtnDisabledText;

	public GameObject restorePurchase;
	public Text restorePurchaseText;

	public GameObject staticsPanel;
	public Text staticsInfo;

	public GameObject helpPanel;
	public Text helpPanelTitleText;
	public Text helpPanelText;

	public GameObject aboutPanel;
	public Text aboutPanelText;



	public GameObject settingsPanel;
	public Text settingsPanelTitleText;
	public Toggle soundsToggle;
	public Toggle notificationToggle;

	public GameObject resetGamePanel;
	public Text resetGameTitleText;
	public Text resetGamePanelText;

	/// <summary>
	/// Store-flow dialogs for waiting, failure and thanks, each with a title Text and a body Text
	/// that every non-English branch fills.
	/// </summary>
	public GameObject waitForConnectionPanel;
	public Text waitForConnectionPanelTitleText;
	public Text waitForConnectionPanelText;
	public GameObject purchaseFailedPanel;
	public Text purchaseFailedPanelTitleText;
	public Text purchaseFailedPanelText;
	public GameObject thanksForPurchasePanel;
	public Text thanksForPurchasePanelTitleText;
	public Text thanksForPurchasePanelText;

	public GameObject loadingPanel;
	public Text loadingPanelText;

	public GameObject noMoneyPanel;
	public Text noMoneyPanelText;

	public GameObject renameNamePanel;

	public GameObject renameWitnessPanel;
	public InputField witnessNameOnInput;
	public int witnessSelectedID;

	public GameObject buyWitnessPanel;
	public Text buyWitnessPanelText;

	public InputField nameOnInput;
	public Text placeHolder;
	public Text petName;
	public Text nameOnStatics;

	public GameObject activitiesPanel;
	public GameObject foodPanel;

	//state 
	[HideInInspector]
	public string stringHealth;

	/// <summary>
	/// Stat label prefixes, each ending in ': ' so a value can follow directly. They are set only
	/// by SelectLanguage.
	/// </summary>
	[HideInInspector]
	public string stringAge;

	[HideInInspector]
	public string stringStage;

	/// <summary>
	/// Translated name of the pet's stage at the moment SelectLanguage last ran. It does not follow
	/// later stage changes on its own.
	/// </summary>
	[HideInInspector]
	public string stringStageSelected;

	[HideInInspector]
	public string stringLevel;

	/// <summary>
	/// Starts with a space, unlike the label prefixes, so it can follow a number: 5 followed by '
	/// CENTURIES' reads '5 CENTURIES'.
	/// </summary>
	[HideInInspector]
	public string stringAges;

	/// <summary>
	/// stringHealthy through stringStinky are bare condition words with no label or spacing;
	/// stringHealth supplies the prefix that goes in front of them.
	/// </summary>
	[HideInInspector]
	public string stringHealthy;

	[HideInInspector]
	public string stringSick;

	[HideInInspector]
	public string stringObese;

	[HideInInspector]
	public string stringSqualid;

	[HideInInspector]
	public string stringStinky;

	/// <summary>
	/// Row of names chosen by SelectLanguage: 0 English, 1 Spanish, 2 French, 3 Portuguese, 4
	/// Italian, 5 Russian. These indexes must match the row order of the names table.
	/// </summary>
	private int langIndex;

	/// <summary>
	/// Static, so any script can read the current language's text without a reference to this
	/// component. They are null until SelectLanguage first runs, and each later call by any
	/// instance overwrites them for all readers.
	/// </summary>
	public static string ROGUELIKE_START_TEXT;
	public static string STICK_START_TEXT;
	public static string BOUNCY_START_TEXT;
	public static string LOCK_START_TEXT;

	/// <summary>
	/// Pet messages, grouped in names as poop texts (columns 3 to 6), mood texts (7 to 10),
	/// sickness texts (11 and 12) and notification texts (13 and 14).
	/// </summary>
	public static string JUST_POOP;
	public static string ALL_MESS;
	public static string I_STINK;
	public static string NOT_LIKE;
	public static string BAD_MOOD;
	public static string EAT_PEOPLE;
	public static string HUNGRY;
	public static string FEED_HIM;
	public static string SICK;
	public static string FEELS_BAD;
	public static string GOOD_NEWS;
	public static string LEVEL_UP;


	
	/// <summary>
	/// Rectangular table with one row per language in langIndex order and one column per message.
	/// The declared size of 6 by 16 makes the compiler reject a row with a missing or extra entry,
	/// but not one whose entries sit in the wrong column. Column 15, the lock mini game text, comes
	/// after the notification texts, so a new message column must be appended at the end and wired
	/// up in SelectLanguage.
	/// </summary>
	string[,] names = new string[6, 16]
	{
		
		// ENGLISH
		{ 
			"Win pieces by holding on as many days as you can, each movement takes energy", 
			"Win pieces by flipping your minion to avoid the rocks and the spikes that kill him", 
			"Win pieces by making your bridge grow until you get to cross to the next box",
			// POOP STAGES
			"I just pooped",
			"All around me is a mess, yuck!",
			"I’m stinky",
			"I don’t like it",
			// MOOD
			"Where are you?",
			"I´m angry and ate ",
			"I'm hungry!",
			"I know you don’t want me to be angry",
			// SICK RANGES
			"I'm sick",
			"Something is wrong, I need an injection",
			// NOTIFICATION STATES
			"Good news!",
			"I level up!",
			"Win pieces hitting the dot when it touches the line to open the lock"
		},
		
		///////////////////////////////////////////////
		// SPANISH
		{
			"Gana piezas resistiendo la mayor cantidad de días, cada movimiento gasta energía.", 
			"Gana piezas invirtiendo tu esbirro evitando las rocas y los pinches que lo matarán.", 
			"Gana piezas construyendo puentes para cruzar al otro lado, debes ser preciso.",
			"Acabo de hacer caca", 
			"Esto es un desastre,¡puaj!",
			"Estoy apestoso",
			"No me gusta estar así",
			"¿Dónde estás?", 
			"Estoy enojado y me comí a ", 
			"¡Tengo hambre!",
			"Se que no me quieres ver enojado", 
			"Estoy enfermo",
			"Algo está mal, necesito una inyección",
			"¡Buenas noticias!",
			"Acabo de subir de nivel",
			"Gana piezas calculando cuando el indicador pasa por el punto para abrir el candado"
		},
		
		// FRENCH
		///////////////////////////////////////////////
		{ 
			"Gagne des pièces en résistant le plus de jours possibles, chaque mouvement consomme énergie", 
			"Gagne des pièces en changeant de direction pour éviter les pierres et les pics qui lui tuent", 
			"Gagne des pièces en faisant grandir la distance de ton pont jusqu’à ce que tu arrives a traverser",
			"Je viens de faire caca",
			"Tout autour de moi est un désastre, beurk!",
			"Je pue",
			"Je n'aime pas sentir comme ça",
			"Où es-tu?",
			"Je suis en colère et j’ai mangé ",
			"J'ai faim", 
			"Je sais que tu veux pas me voir en colère",
			"Je suis malade",
			"Quelque chose ne vas pas, j’ai besoin d’une injection",
			"Bonnes nouvelles!",
			"Je viens d’augmenter de niveau",
			"Gagne des pièces en déverrouillant la serrure! déverrouiller la serrure, vous devez appuyez sur le moment où il atteint l'indicateur"
		},
		
		///////////////////////////////////////////////
		//PORTUGUESE
		{ 
			"Ganhe peças sobrevivendo quantos dias você puder, pois cada movimento consome energia.", 
			"Ganhe peças girando seu seguidor e evitando as pedras e espinhos.", 
			"Ganhe peças criando pontes com tamanho suficiente para você poder atravessar até a próxima plataforma",
			"Eu acabei de fazer cocô",
			"Está uma bagunça ao meu redor, Eca!",
			"Estou fedendo",
			"Não gosto disso",
			"Onde você está?",
			"Eu estou bravo e comi ",
			"Estou com fome", 
			"Eu sei que você não quer que eu fique bravo",
			"Estou doente",
			"Algo está errado, preciso de uma injeção",
			"Boas novas!",
			"Eu subi de level",
			"Ganhe peças calculando o momento de passagem pelo ponto para abrir a tranca."
		},

		///////////////////////////////////////////////
		//ITALIAN
		{ 
			"Ottieni monete resistendo più giorni che puoi, ogni movimento richiede energia", 
			"Ottieni monete girando il tuo servitore per evitare letali rocce e spine", 
			"Ottieni monete facendo crescere il tuo ponte finchè non riesci ad attraversare fino alla casella successiva",
			// POOP STAGES
			"Ho fatto i miei bisogni",
			"Tutto intorno a me è un disastro, yuck!",
			"Sono sporco",
			"Non mi piace",
			// MOOD
			"Dove sei?",
			"Sono arrabbiato ed ho mangiato ",
			"Sono affamato!", 
			"So che non vuoi vedermi arrabbiato",
			// SICK RANGES
			"Sono malato",
			"Qualcosa non va, ho bisogno di un’iniezione",
			// NOTIFICATION STATES
			"Buone notizie!",
			"Il mio livello è aumentato",
			"Ottieni monete portando l'indicatore verso il punto per aprire la serratura"
		},

		///////////////////////////////////////////////
		//RUSSIAN
		{ 
			"Продержитесь как можно дольше, чтобы выиграть монеты. Не забывайте, каждое движение - затрата энергии.", 
			"Подбрасывайте миньона, избегайте шипов и камней и зарабатывайте монеты!", 
			"Получайте монеты за длину моста",
			// POOP STAGES
			"Я сходил в туалет",
			"Фу, вокруг такой беспорядок",
			"Я воняю",
			"Мне это не нравится",
			// MOOD
			"Ты где?",
			"Я был зол и поел ",
			"Я голоден",
			"Я знаю, ты не хочешь, чтобы я злился",
			// SICK RANGES
			"Я заболел",
			"Что-то не так, мне нужен укол ",
			// NOTIFICATION STATES
			"Отличные новости!",
			"Новый уровень!",
			"Откройте замок, чтобы получить монеты в награду.  Чтобы открыть замок, коснитесь точки в момент, когда она достигнет индикатора."
		}
		
	};

	/// <summary>
	/// Applying the language in Awake fills the statics and UI text before any Start method runs on
	/// objects loaded with the scene. It needs GameData.instance to be set by then.
	/// </summary>
	void Awake()
	{
		SelectLanguage();
	}

	/// <summary>
	/// Each supported language has one switch branch that sets langIndex and the language-specific
	/// strings. After the switch, a shared tail copies row langIndex of names into the statics, so
	/// every branch must set langIndex. Calling it again redoes everything from the current system
	/// language and pet stage.
	/// </summary>
	public void SelectLanguage(){
		// The SystemLanguage enum member name is compared as a string. Any language other than the
		// five matched names, English included, takes the default branch.
		string sysLanguage = Application.systemLanguage.ToString(); //<-- to know what language is running
		switch (sysLanguage)
		{
		case "Spanish":

			// Index 1 selects the Spanish row of names for the copy after the switch.
			langIndex = 1;
			
			rewardPanelString = "Cthulhu solo quiere 10 testigos, el cambia los # por # piezas";
			startGamePanelText.text = "Las estrellas se han vuelto a alinear y gracias a las plegarias de sus testigos puedes despertar al gran Cthulhu de su tumba para continuar su reinado sobre la tierra. Mientras más testigos tengas, más rápido el evolucionará. Si no lo cuidas, se pondrá furioso y empezará a comerlos uno por uno.";
			// ToUpper applies the current culture's casing rules, so the button shows 'INVOCAR'.
			startGamePanelButton.text = "invocar".ToUpper();

			witnessPanelTitle.text = "Testigos de Cthulhu";
			witnessPanelString = "Mientras él tenga más testigos, más rápido evolucionará. Cuando Cthulhu come uno de ellos, puedes revivirlos. Sus plegarias estan al ";

			achievementsPanelText.text = "¡Próximamente!";


			// The enabled and the disabled remove-ads buttons get the same label; the '\n' breaks
			// it onto two lines in the Text component.
			removeAdsBtnEnabledText.text = "quitar \n publicidad".ToUpper();
			removeAdsBtnDisabledText.text = "quitar \n publicidad".ToUpper();
			restorePurchaseText.text = "restaurar compra".ToUpper();

			helpPanelTitleText.text = "Link de ayuda";
			helpPanelText.text = "Ingresa a la web desde el botón";

			aboutPanelText.text = "Esperamos que disfrutes este juego y te diviertas como cuando eras chico. Por favor cuida a Cthulhu porque Lovecraft te está vigilando.";


			settingsPanelTitleText.text = "Ajustes";

			// The Deep Sleep title stays in English in every translated branch; only the body text
			// is translated.
			resetGameTitleText.text = "Deep Sleep";
			resetGamePanelText.text = "Usarlo solo si no puedes cuidar a Cthulhu. Esto congelará el juego hasta que lo abras de nuevo";


			waitForConnectionPanelTitleText.text = "Un momento por favor";
			waitForConnectionPanelText.text = "Conectándose a la tienda...";
			purchaseFailedPanelTitleText.text = "Falló la compra";
			purchaseFailedPanelText.text = "Por favor intenta más tarde";
			thanksForPurchasePanelTitleText.text = "¡Gracias!";
			thanksForPurchasePanelText.text = "Por tu apoyo";

			loadingPanelText.text = "Cargando...";

			noMoneyPanelText.text = "¡Lo siento! No tienes suficiente piezas, puedes obtener más jugando mini juegos";

			//buy witness panel
			buyWitnessPanelText.text = "Resucitar";



			// Maps each of the five stages to a Spanish word, for example Elder becomes 'sabio';
			// any other value yields 'none'. The stage is read now, so after a stage change the
			// old word stays until SelectLanguage runs again.
			switch (GameData.instance.pet.stage)
			{
			case Pet.enStage.Infancy:
				stringStageSelected = "infante";
				break;
				
			case Pet.enStage.Adolescence:
				stringStageSelected = "adolescente";
				break;
				
			case Pet.enStage.Prime:
				stringStageSelected = "prime";
				break;
				
			case Pet.enStage.Elder:
				stringStageSelected = "sabio";
				break;
				
			case Pet.enStage.God:
				stringStageSelected = "dios";
				break;
				
			default:
				stringStageSelected = "none";
				break;
			}

			// Prefixes end in ': ' and stringAges begins with a space, matching the English
			// spacing so text built from them keeps the same layout in every language.
			stringAge = "EDAD: ";
			stringAges = " SIGLOS";
			stringLevel = "NIVEL: ";
			stringStage = "ESTADO: ";
			stringHealth = "SALUD: ";
			
			// Condition words for the stats display, replaced together so no state is left in the
			// previous language.
			stringHealthy = "saludable";
			stringSick = "enfermo";
			stringObese = "obeso";
			stringSqualid = "escuálido";
			stringStinky = "apestoso";
			

			break;
			
		case "French":

			// Index 2 selects the French row. The remaining assignments set the same fields as the
			// Spanish branch, in the same order.
			langIndex = 2;
			
			rewardPanelString = "Cthulhu veulent seulement 10 témoins, il change l'autre # pour # pièces";
			startGamePanelText.text = "Les étoiles se sont alignées et grâce aux prières de ses témoins tu peux réveiller le Grand Cthulhu pour qu’il reprenne son règne sur Terre. Plus de témoins il y a, plus vite il va grandir. Si tu ne prends pas soin de lui, il se met en colère et va les manger un par un.";
			startGamePanelButton.text = "invoquer".ToUpper();

			witnessPanelTitle.text = "Témoins de Cthulhu";
			witnessPanelString = "Le plus de témoins il y a, le plus vite il va évoluer. Si Cthulhu mange ses témoins, tu peux les revivre. Ses prières sont au ";

			achievementsPanelText.text = "À venir!";


			removeAdsBtnEnabledText.text = "supprimer \n la publicité".ToUpper();
			removeAdsBtnDisabledText.text = "supprimer \n la publicité".ToUpper();
			restorePurchaseText.text = "restaurer achats".ToUpper();

			helpPanelTitleText.text = "Link d'aide";
			helpPanelText.text = "Pour plus d’astuces sur le jeu, dirige-toi au site indiqué ci-dessous.";
			
			aboutPanelText.text = "On espère que tu aimes ce jeu et qu’il t’amuse comme quand tu étais petit. S’il te plaît prend soin de Cthulhu puisque Lovecraft te surveille.";
			
			
			settingsPanelTitleText.text = "Réglages";
			
			resetGameTitleText.text = "Deep Sleep";
			resetGamePanelText.text = "Utilise-le si seulement si tu ne peux pas prendre soin de ton Cthulhu. Le jeu va rester tel que tu l´a laissé jusquà ce que tu revienne.";
			
			
			waitForConnectionPanelTitleText.text = "Un moment s'il te plaît";
			waitForConnectionPanelText.text = "Essaie de connexion au marché...";
			purchaseFailedPanelTitleText.text = "Achat raté";
			purchaseFailedPanelText.text = "S’il te plaît essaie plus tard";
			thanksForPurchasePanelTitleText.text = "Merci!";
			thanksForPurchasePanelText.text = "De nous aider";
			
			loadingPanelText.text = "Chargement...";
			
			noMoneyPanelText.text = "Désolé! Tu n’as pas des pièces suffisantes, tu peux les obtenir en jouant des mini jeux";
			
			//buy witness panel
			buyWitnessPanelText.text = "Réanimer";
			
			// The same five-case stage switch appears in each non-English branch with that
			// language's words; here Infancy becomes 'enfant'.
			switch (GameData.instance.pet.stage)
			{
			case Pet.enStage.Infancy:
				stringStageSelected = "enfant";
				break;
				
			case Pet.enStage.Adolescence:
				stringStageSelected = "adolescent";
				break;
				
			case Pet.enStage.Prime:
				stringStageSelected = "prime";
				break;
				
			case Pet.enStage.Elder:
				stringStageSelected = "sage";
				break;
				
			case Pet.enStage.God:
				stringStageSelected = "dieu";
				break;
				
			default:
				stringStageSelected = "none";
				break;
			}
			
			stringAge = "ÂGE: ";
			stringAges = " SIÈCLES";
			stringLevel = "NIVEAU: ";
			stringStage = "ÉTAT: ";
			stringHealth = "SANTÉ: ";
			
			stringHealthy = "sain";
			stringSick = "malade";
			stringObese = "obèse";
			stringSqualid = "maigre";
			stringStinky = "puant";
			
			break;
			
		case "Portuguese":
			
			// Index 3 selects the Portuguese row of names.
			langIndex = 3;
			
			rewardPanelString = "Cthulhu deseja apenas 10 seguidores, ele trocará os demais # por # peças";
			startGamePanelText.text = "As estrelas se alinharam novamente e graças às rezas de seus seguidores você pode retirar o Grande Cthulhu de sua tumba para prosseguir seu reino na terra. Quanto mais seguidores ele tiver, mais rápido ele evoluirá. Se você não cuidar D’ele, ele ficará bravo e os comerá um por um.";
			startGamePanelButton.text = "invocar".ToUpper();
			
			witnessPanelTitle.text = "Seguidores de Cthulhu";
			witnessPanelString = "Quanto mais seguidores ele tiver, mais rápido ele evoluirá. Quanto Cthulhu come um deles você pode reviver ele. Suas rezas estão em ";
			
			achievementsPanelText.text = "Em breve!";
			
			
			removeAdsBtnEnabledText.text = "remover \n anúncios".ToUpper();
			removeAdsBtnDisabledText.text = "remover \n anúncios".ToUpper();
			restorePurchaseText.text = "restaurar compra".ToUpper();
			
			helpPanelTitleText.text = "Link de ajuda";
			helpPanelText.text = "Jogo traduzido por Sam Sample \n Se você deseja saber mais dicas sobre este jogo, acesse o link abaixo.";
			
			aboutPanelText.text = "Nós esperamos que você aproveite este jogo e se divirta como se você fosse uma criança. Por favor cuide de Cthulhu, pois Lovecraft está de olho em você.";
			
			
			settingsPanelTitleText.text = "Configuração";
			
			resetGameTitleText.text = "Deep Sleep";
			resetGamePanelText.text = "Use-o somente se, por algum motivo, você não puder tomar conta de Cthulhu. Fazer isso irá congelar o jogo até que você o abra novamente.";
			
			
			waitForConnectionPanelTitleText.text = "Um momento por favor";
			waitForConnectionPanelText.text = "Conectando-se a loja...";
			purchaseFailedPanelTitleText.text = "Falha de compra";
			purchaseFailedPanelText.text = "Por favor tente novamente mais tarde, obrigado";
			thanksForPurchasePanelTitleText.text = "Obrigado!";
			thanksForPurchasePanelText.text = "Pelo seu apoio";
			
			loadingPanelText.text = "Carregando...";
			
			noMoneyPanelText.text = "Sinto muito! Você não possui dinheiro suficiente, você pode conseguir mais peças jogando os mini jogos";
			
			//buy witness panel
			buyWitnessPanelText.text = "Ressuscitar";
			
			// Unlisted stage values fall to 'none', as in the other translated branches.
			switch (GameData.instance.pet.stage)
			{
			case Pet.enStage.Infancy:
				stringStageSelected = "infância";
				break;
				
			case Pet.enStage.Adolescence:
				stringStageSelected = "adolescente";
				break;
				
			case Pet.enStage.Prime:
				stringStageSelected = "prime";
				break;
				
			case Pet.enStage.Elder:
				stringStageSelected = "Ancião";
				break;
				
			case Pet.enStage.God:
				stringStageSelected = "Deus";
				break;
				
			default:
				stringStageSelected = "none";
				break;
			}
			
			stringAge = "IDADE: ";
			stringAges = " SÉCULOS";
			stringLevel = "LEVEL: ";
			stringStage = "ESTADO: ";
			stringHealth = "SAÚDE: ";
			
			stringHealthy = "saudável";
			stringSick = "doente";
			stringObese = "obeso";
			stringSqualid = "miserável";
			stringStinky = "fedido";
			
			break;
			
		case "Italian":
			
			// Index 4 selects the Italian row of names.
			langIndex = 4;
			
			rewardPanelString = "Cthulhu vuole solo 10 fedeli, scambierà gli altri # per # monete";
			startGamePanelText.text = "Le stelle si sono allineate e grazie alle preghiere dei suoi fedeli puoi risvegliare il grande Cthulhu dalla sua tomba per riprendere il suo dominio sulla terra. Più fedeli hai, più velocemente si evolve. Se non ti prenderai cura di lui, si arrabbierà e mangerà i suoi fedeli uno dopo l’altro.";
			startGamePanelButton.text = "invoca".ToUpper();
			
			witnessPanelTitle.text = "Fedeli di Cthulhu";
			witnessPanelString = "Più fedeli hai. più velocemente si evolve. Quando Cthulhu mangia uno di loro puoi rianimarlo. Le loro preghiere sono ";

			achievementsPanelText.text = "In arrivo";
			
			
			removeAdsBtnEnabledText.text = "rimuovi \n pubblicità".ToUpper();
			removeAdsBtnDisabledText.text = "rimuovi \n pubblicità".ToUpper();
			restorePurchaseText.text = "ripristina acquisti".ToUpper();
			
			helpPanelTitleText.text = "Link d’aiuto";
			helpPanelText.text = "Gioco tradotto da Mario Esempio \n Se desideri avere qualche consiglio su questo gioco. Seleziona il seguente link";
			
			aboutPanelText.text = "Speriamo che questo gioco ti piaccia e che ti faccia divertire come un bambino. Per piacere prenditi cura di Cthulhu, perché Lovecraft ti tiene d’occhio.";
			
			
			settingsPanelTitleText.text = "Impostazioni";
			
			resetGameTitleText.text = "Deep Sleep";
			resetGamePanelText.text = "Usala solamente se per qualche motivo non puoi prenderti cura di Cthulhu. Questa modalità bloccherà il gioco finché non lo aprirai di nuovo.";
			
			
			waitForConnectionPanelTitleText.text = "Un momento";
			waitForConnectionPanelText.text = "Ci stiamo connettendo al negozio...";
			purchaseFailedPanelTitleText.text = "Acquisto fallito";
			purchaseFailedPanelText.text = "Per favore riprova più tardi, grazie!";
			thanksForPurchasePanelTitleText.text = "Grazie!";
			thanksForPurchasePanelText.text = "Per il tuo supporto";
			
			loadingPanelText.text = "Caricamento...";
			
			noMoneyPanelText.text = "Mi dispiace! Non hai abbastanza monete, puoi ottenerne di più giocando ai minigiochi";
			
			//buy witness panel
			buyWitnessPanelText.text = "Rianimare";
			
			// Italian stage words; Prime keeps 'prime', as in the Spanish, French and Portuguese
			// branches.
			switch (GameData.instance.pet.stage)
			{
			case Pet.enStage.Infancy:
				stringStageSelected = "neonato";
				break;
				
			case Pet.enStage.Adolescence:
				stringStageSelected = "adolescente";
				break;
				
			case Pet.enStage.Prime:
				stringStageSelected = "prime";
				break;
				
			case Pet.enStage.Elder:
				stringStageSelected = "anziano";
				break;
				
			case Pet.enStage.God:
				stringStageSelected = "dio";
				break;
				
			default:
				stringStageSelected = "none";
				break;
			}
			
			stringAge = "ETÀ: ";
			stringAges = " SECOLI";
			stringLevel = "LIVELLO: ";
			stringStage = "STATO: ";
			stringHealth = "SALUTE: ";
			
			stringHealthy = "IN SALUTE";
			stringSick = "MALATO";
			stringObese = "OBESO";
			stringSqualid = "SQUALID";
			stringStinky = "SPORCO";
			
			break;

		case "Russian": //English name for Russian is Russian
			
			// Index 5 selects the Russian row. This branch also sets startMiniGamePanelText, which
			// the other branches leave as the component already holds it.
			langIndex = 5;
			
			rewardPanelString = "Ктулху нужно только 10 адептов, остальных можно обменять # на # монеты";

			startGamePanelText.text = "Звезды вновь заняли благоприятное положение, теперь вы в силах поднять Великого Ктулху из его могилы и восстановить Его власть на земле. Заботьтесь о Нем с мудростью, когда Он зол, Он пожирает своих cвидетелей. Если всем им будет суждено погибнуть, Он погрузится в Вечный Сон.";
			startGamePanelButton.text = "призвать".ToUpper();
			
			witnessPanelTitle.text = "Адепты Ктухлу";
			witnessPanelString = "Чем больше у него адептов, тем быстрее он растет. Когда Ктулху съесть одного из них, его можно оживить. Их молитвы сильны на ";
			
			startMiniGamePanelText.text = "Пошлите приспешника Ктулху раздобыть ресурсов для своего Владыки";
			
			achievementsPanelText.text = "Cкоро!";
			
			
			removeAdsBtnEnabledText.text = "Oтключить \n рекламу".ToUpper();
			removeAdsBtnDisabledText.text = "Oтключить \n рекламу".ToUpper();
			restorePurchaseText.text = "восстановить покупки".ToUpper();
			
			helpPanelTitleText.text = "Справка";
			helpPanelText.text = "Перевод - Иван Образцов \n Eсли вы хотите узнать подробности об игре, пройдите по ссылке.";
			
			aboutPanelText.text = "Мы надеемся, что вы будете наслаждаться игрой, словно дитя. Заботьтесь о Ктулху, ибо Лавкрафт следит за вами.";
			
			
			settingsPanelTitleText.text = "Hастройки";
			
			resetGameTitleText.text = "Deep Sleep";
			resetGamePanelText.text = "Используйте, если по какой-либо причине Вы не можете заботиться о Ктулху, это заморозит игру до тех пор, пока вы в нее не вернетесь.";
			
			
			waitForConnectionPanelTitleText.text = "Секундочку";
			waitForConnectionPanelText.text = "Соединение с магазином...";
			purchaseFailedPanelTitleText.text = "Покупка не совершена";
			purchaseFailedPanelText.text = "Пожалуйста, попробуйте позже";
			thanksForPurchasePanelTitleText.text = "Спасибо!";
			thanksForPurchasePanelText.text = "За поддержку";
			
			loadingPanelText.text = "Загрузка...";
			
			noMoneyPanelText.text = "О нет! У вас недостаточно денег. Заработайте их, играя в мини-игры";
			
			//buy witness panel
			buyWitnessPanelText.text = "Воскресить";

			// Russian translates every stage, including Prime, into its own word.
			switch (GameData.instance.pet.stage)
			{
			case Pet.enStage.Infancy:
				stringStageSelected = "Детеныш";
				break;
				
			case Pet.enStage.Adolescence:
				stringStageSelected = "Подросток";
				break;
				
			case Pet.enStage.Prime:
				stringStageSelected = "Взрослый";
				break;
				
			case Pet.enStage.Elder:
				stringStageSelected = "Старейшина";
				break;
				
			case Pet.enStage.God:
				stringStageSelected = "Бог";
				break;
				
			default:
				stringStageSelected = "none";
				break;
			}
			
			stringAge = "возраст: ";
			stringAges = " века";
			stringLevel = "уровень: ";
			stringStage = "Стадия: ";
			stringHealth = "Здоровье: ";
			
			stringHealthy = "здоровый";
			stringSick = "больной";
			stringObese = "жирный";
			stringSqualid = "запущенный";
			stringStinky = "грязный";

			break;

		default: //English
			// English path: it sets no Text component, so panel text stays as the components
			// already hold it, and it takes stage names straight from the enum.
			langIndex = 0;
			rewardPanelString = "Cthulhu want only 10 witness, he exchanges the other # for # pieces";
			
			// ToString gives the enum member name, so Pet.enStage.God becomes 'God', and a named
			// stage added to the enum shows here without other changes.
			stringStageSelected = GameData.instance.pet.stage.ToString();
			
			stringAge = "AGE: ";
			stringAges = " CENTURIES";
			stringLevel = "LEVEL: ";
			stringStage = "STATE: ";
			stringHealth = "HEALTH: ";
			
			stringHealthy = "healthy";
			stringSick = "sick";
			stringObese = "obese";
			stringSqualid = "squalid";
			stringStinky = "stinky";
			
			witnessPanelString = "The more witness he has, the faster he evolves. When Cthulhu eats one of them you can revive him. Their prayers are at ";
			
			break;
		}


		
		// Shared tail for every branch, so the statics always come from the row matching the
		// branch taken. ROGUELIKE_START_TEXT takes column 0.
		ROGUELIKE_START_TEXT = names[langIndex, 0];
		// Column 1 goes to BOUNCY_START_TEXT and column 2 to STICK_START_TEXT, the reverse of
		// their declaration order, so wire new columns by index and not by field order.
		BOUNCY_START_TEXT = names[langIndex, 1];
		STICK_START_TEXT = names[langIndex, 2];
		
		//poop
		JUST_POOP = names[langIndex, 3];
		// Poop messages take columns 3 to 6, in increasing order of mess.
		ALL_MESS = names[langIndex, 4];
		I_STINK = names[langIndex, 5];
		NOT_LIKE = names[langIndex, 6];
		
		//mood
		BAD_MOOD = names[langIndex, 7];
		// In every row this text ends with a space, so something appended right after it stays a
		// separate word.
		EAT_PEOPLE = names[langIndex, 8];
		// Example: with French as the system language, langIndex is 2, so HUNGRY becomes names[2,
		// 9], which is "J'ai faim".
		HUNGRY = names[langIndex, 9];
		FEED_HIM = names[langIndex, 10];
		
		//sick
		SICK = names[langIndex, 11];
		// Sickness messages take columns 11 and 12.
		FEELS_BAD = names[langIndex, 12];
		
		//level
		GOOD_NEWS = names[langIndex, 13];
		// Columns 13 and 14 hold the good-news and level-up texts; column 15, the last one, feeds
		// LOCK_START_TEXT next.
		LEVEL_UP = names[langIndex, 14];
		
		//activities
		LOCK_START_TEXT = names[langIndex, 15];
		
	}
}
