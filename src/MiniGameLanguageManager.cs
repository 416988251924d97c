/*
 * Localizes mini-game text from the device language. Awake picks a row index from
 * Application.systemLanguage, writes the pause and quit-confirmation labels when they are
 * assigned, and copies that row of the names table into public statics that mini-game scripts read
 * without a reference to this component. Each instance that wakes overwrites the statics for all
 * readers.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameLanguageManager : MonoBehaviour {
	
	/// <summary>
	/// Static and shared; these stay empty until some instance has run Awake.
	/// </summary>
	public static string GAMEOVER;
	public static string NEW_HIGH_SCORE;
	public static string SCORE;
	public static string HIGH_SCORE;
	public static string WITNESS;
	/// <summary>
	/// DAY ends with a space and DAYS starts with one, so a number fits after or before them: 'Day
	/// ' followed by 3 gives 'Day 3', and 3 followed by ' Days' gives '3 Days'.
	/// </summary>
	public static string DAY;
	public static string DAYS;
	public static string Best_Record;
	public static string FOOD;
	
	public GameObject backToPetLang;
	
	public Text areYouSure;
	public Text paused;
	
	/// <summary>
	/// Uses the same row order as the main-game table, from 0 for English to 5 for Russian.
	/// </summary>
	private int langIndex;
	
	/// <summary>
	/// Six rows by nine columns. The declared size makes the compiler reject a row with the wrong
	/// entry count, and the column order follows the statics assigned at the end of Awake.
	/// </summary>
	string[,] names = new string[6, 9]
	{
		
		// ENGLISH
		{ "Game Over", "New highscore!", "Score:", "Record:", "Witness:", "Day ", " Days" , "Best record ", "Food" },
		
		///////////////////////////////////////////////
		// SPANISH
		{ "Perdiste", "Nuevo récord!", "Puntaje:", "Récord:", "Testigos:", "Día ", " Días", "Mejor récord ", "Comida" },
		
		// FRENCH
		///////////////////////////////////////////////
		{ "Tu as perdu", "Nouveau record!", "Points:", "Record:", "Témoins:", "Jour ", " Jours", "Record ", "Nourriture" },
		
		///////////////////////////////////////////////
		//PORTUGUESE
		{ "Fim de jogo", "Novo registro!", "Pontuação:", "Registro:", "Testemunhas:", "Dia ", " Dias", "Registro ", "Comida" },

		///////////////////////////////////////////////
		//ITALIAN
		{ "Fine del gioco", "Nuovo record!", "Punteggio:", "Record:", "Fedeli:", "Giorno ", " Giorni", "Record ", "Cibo" },

		///////////////////////////////////////////////
		//RUSSIAN
		{ "конец", "Hовый рекорд!", "счёт:", "Pекорд:", "адепт:", "день ", " дней", "ий рекорд ", "еда" }
		
	};
	
	/// <summary>
	/// Runs in Awake, so that the Start methods of the mini-game's scripts find these statics filled.
	/// </summary>
	void Awake(){
		// Languages other than the five matched names, English included, take the default branch
		// and row 0.
		string sysLanguage = Application.systemLanguage.ToString(); //<-- to know what language is running
		switch (sysLanguage)
		{
		case "Spanish":
			
			langIndex = 1;

			// The Text references may be left unassigned. The null checks let this component run
			// in a scene without the pause or quit dialog while still filling the statics.
			if(paused != null)
				paused.text = "Pausado";
			
			if(areYouSure != null)
				areYouSure.text = "¿Estás seguro que quieres salir del mini juego?";

			break;
			
		case "French":
			
			langIndex = 2;

			if(paused != null)
				paused.text = "En pause";
			
			if(areYouSure != null)
				areYouSure.text = "Veux-tu vraiment quitter le mini game?";

			break;
			
		case "Portuguese":
			
			langIndex = 3;

			if(paused != null)
				paused.text = "Pausa";
			
			if(areYouSure != null)
				areYouSure.text = "Você realmente quer deixar o mini-jogo?";

			break;
			
		case "Italian":
			
			langIndex = 4;

			if(paused != null)
				paused.text = "Pausa";
			
			if(areYouSure != null)
				areYouSure.text = "Sei sicuro di voler chiudere il mini gioco?";

			break;
			
		case "Russian":
			
			langIndex = 5;

			if(paused != null)
				paused.text = "пауза";
			
			if(areYouSure != null)
				areYouSure.text = "Вы уверены, что хотите выйти из мини-игруы?";

			break;

		default:
			langIndex = 0;

			if(paused != null)
				paused.text = "Paused";
			
			if(areYouSure != null)
				areYouSure.text = "Are you sure you want to quit the mini game?";

			break;
		}
		
		GAMEOVER = names[langIndex, 0];
		NEW_HIGH_SCORE = names[langIndex, 1];
		SCORE = names[langIndex, 2];
		HIGH_SCORE = names[langIndex, 3];
		WITNESS = names[langIndex, 4];
		DAY = names[langIndex, 5];
		DAYS = names[langIndex, 6];
		Best_Record = names[langIndex, 7];
		FOOD = names[langIndex, 8];
		
	}
}
