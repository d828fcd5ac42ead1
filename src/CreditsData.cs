/*
 * Builds a fixed rich-text credits roll once in Awake and writes it to the assigned Text each time
 * the object is enabled, so reopening the panel shows the same content.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsData : MonoBehaviour 
{
	public Text creditText;
	
	private string  _text;
	
	private void Awake()
	{
		// Each section is a heading wrapped in color, bold and italic rich-text tags, followed by
		// one name per line after "\n"; "\n\n" leaves a blank line before the next heading. If
		// rich text is turned off on the Text component, the tags show as literal characters.
		// Several names appear under more than one heading and each is a separate line. A new
		// section should keep the same heading markup and separators so spacing stays even.
		_text = 
		"<color=brown><b><i>Executive Producer</i></b></color> " +
		"\nALAN BRIGGS" +
		"\nROBERT BRIGGS" +
		"\nDANIEL FORD" +
		"\n\n" +
		"<color=brown><b><i>Game Producer</i></b></color> " +
		"\nRALPH MORENO" +
		"\n\n" +
		"<color=brown><b><i>Game Designer</i></b></color> " +
		"\nROBERT BRIGGS" +
		"\nMARK HOLLAND" +
		"\n\n" +
		"<color=brown><b><i>Game Design Consultant</i></b></color> " +
		"\nKENJI ARAI" +
		"\n\n" +
		"<color=brown><b><i>Lead Programmer</i></b></color> " +
		"\nMARK HOLLAND" +
		"\n\n" +
		"<color=brown><b><i>Programmer</i></b></color> " +
		"\nVERA K. LANE" +
		"\n\n" +
		"<color=brown><b><i>Fentaza Platform Team</i></b></color> " +
		"\nDANIEL FORD" +
		"\nPETER LUND" +
		"\nMARTIN SHAW" +
		"\nBEN NORRIS" +
		"\n\n" +	
		"<color=brown><b><i>2D Artist & Animator</i></b></color> " +
		"\nBEN NORRIS" +
		"\n\n" +	
		"<color=brown><b><i>UI Artist</i></b></color> " +
		"\nBEN NORRIS" +
		"\n\n" +	
		"<color=brown><b><i>Music & Audio Composer</i></b></color> " +
		"\nRICHARD WELLS" +
		"\nMOLLY KANE" +
		"\nROSS PARKER" +
		"\n\n" +	
		"<color=brown><b><i>Voice Actor</i></b></color> " +
		"\nBEN NORRIS" +
		"\nNINA PRICE" +
		"\nMARK HOLLAND" +
		"\nRALPH MORENO" +
		"\n\n" +	
		"<color=brown><b><i>Quality Assurance</i></b></color> " +
		"\nFELIX BAKER" +
		"\nRICKY DOYLE" +
		"\nYVONNE LEWIS" +
		"\nCARL NASH" +
		"\nRALF STONE" +
		"\nTERRY LOWE" +
		"\nKEVIN MILLS" +
		"\n\n" +
		"<color=brown><b><i>Business Intelligence</i></b></color> " +
		"\nHANNAH MAE ARCHER" +
		"\nM. ROY HART" +
		"\nDIANA ANN REED" +
		"\nGARY RAY RAMSEY" +
		"\nKENJI ARAI" +
		"\n\n" +
	        "<color=brown><b><i>WWF Team</i></b></color> " +
	        "\nDAVID ALLEN TAYLOR" +
	        "\nDEAN ARMSTRONG" +
	        "\nDORA SUMMERS" +
	        "\nADAM HUGHES" +
	        "\nMAX TURNER" +
	        "\nROGER FIELD MURPHY" +
	        "\nANDREW HALE ADAMS" +
		"\nIRIS MAY SUTTON" +
		"\nNORA FLYNN" +
		"\nNOEL ATKINS" +
		"\nANTHONY MOSS" +
		"\n\n" +
		"<color=brown><b><i>Special Thanks</i></b></color> " +
		"\nGREE Inc." +
		"\nCYBER AGENT VENTURES" +
		"\nTMS ENTERTAINMENT" +
		"\nUOB VENTURES" +
		"\nIDEOSOURCE" +
			"\n500 STARTUPS" +
		"\nALAN BRIGGS" +
		"\nDANIEL FORD" +
		"\nNINA PRICE" +
		"\nOLIVER ASH SCOTT" +
		"\nHENRY WEST" +
		"\nKAREN SIMMS" +
		"\nDEBORAH LANG" +
		"\nSUSAN JANE MARSH" +
		"\nFENTAZA CREW";
	}
	
	
	private void OnEnable()
	{
		// Awake runs before the first OnEnable, so _text is already filled here.
		creditText.text = _text;
	}
}
