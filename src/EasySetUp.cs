using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns compact text lines into Quote components at Start, one Quote for each line.
/// </summary>
public class EasySetUp : MonoBehaviour
{
    [Header("Useable Rigs")]
    public List<GameObject> rigs;

    [Header(
        "(diag='') is for dialogue, (sizeX='num') and (sizeY='num') are size, (shift='0,0,0') is for different shift"
    )]
    [Header(
        "(rig='//index for rig') is for what rig and (anim='name') is for which animation"
    )]
    public List<string> dialogue;
    [Header(
        "Default Shift"
    )]
    public Vector3 defaultShift;

    Vector3 shift;
    string diag = "";
    int sizeX = 1;
    int sizeY = 1;
    GameObject rig;
    Animator rigAnim;
    string animName;
    bool setShift;
    int iteration;


    void Start()
    {
        readDialogue();
    }

    /// <summary>
    /// Every line runs through compileLine in list order, and iteration numbers the Quotes in that
    /// same order.
    /// </summary>
    void readDialogue()
    {
        foreach(string a in dialogue)
        {
            compileLine(a);
        }
    }

    /// <summary>
    /// Format: key='value' pairs. A space outside quotes separates pairs. Each closing quote
    /// applies its key, and the Quote is created once the whole line is read, so one line with all
    /// of its pairs becomes one Quote.
    /// </summary>
    void compileLine(string code)
    {
        setShift = false;
        // The added space lets the loop stop one before the end and still see every real
        // character.
        code += " ";
        char[] letters = code.ToCharArray();
        string currentCode = "";

        bool readingNow = false;
        string quote = "";

        for (int i = 0; i < letters.Length - 1; i++)
        {
            if (letters[i].ToString() != " " || readingNow)
            {
                if (letters[i].ToString() == "\'" || readingNow)
                {
                    // The quote char that follows '=' opens reading. Because i-1 is read here, a
                    // line that starts with a quote char throws.
                    if(letters[i-1].ToString() == "=")
                    {
                        readingNow = true;
                    }
                    else if (letters[i].ToString() != "\'" && readingNow)
                    {
                        quote += letters[i];
                    }
                    else if (letters[i].ToString() == "\'" && readingNow)
                    {
                        readingNow = false;
                        ParseForCode(currentCode, quote);
                        currentCode = "";
                        quote = "";

                    }
                }
                else if (letters[i].ToString() != "\'")
                {
                    currentCode += letters[i];
                }
            }
        }

        CreateQuote();
    }

    /// <summary>
    /// Fields collected so far go into a new Quote, then reset to their defaults, so nothing
    /// carries over to the next line.
    /// </summary>
    void CreateQuote()
    {
        Quote a = gameObject.AddComponent<Quote>();
        a.width = sizeX;
        a.height = sizeY;
        a.dialogue = diag;
        // A new Quote has no anim or rig lists, so each gets a list of one; rig must be set, or
        // GetComponent throws.
        a.anim = new List<string>() { animName };
        a.target = rig;
        a.rig = new List<Animator>() { rig.GetComponent<Animator>() };
        a.number = iteration;

        if (setShift)
        {
            a.shift = shift;
        }
        else
        {
            a.shift = defaultShift;
        }

        sizeX = 1;
        sizeY = 1;

        diag = "";
        animName = "";
        rig = null;
        shift = new Vector3();
        iteration += 1;
    }

    void ParseForCode(string code, string input)
    {
        if (code == "diag=")
        {
            diag = input;
        }
        else if (code == "sizeX=")
        {
            // int.Parse throws on any value that is not an integer.
            sizeX = int.Parse(input);
        }
        else if (code == "sizeY=")
        {
            sizeY = int.Parse(input);
        }
        else if (code == "shift=")
        {
            // Shift parts are whole numbers only: "1,2,0" gives (1,2,0).
            shift.x = ParseStringByChar(input, ",")[0];
            shift.y = ParseStringByChar(input, ",")[1];
            shift.z = ParseStringByChar(input, ",")[2];
            setShift = true;
        }
        else if (code == "rig=")
        {
            rig = rigs[int.Parse(input)];
        }
        else if (code == "anim=")
        {
            animName = input;
        }
    }

    /// <summary>
    /// Splits on sep and ignores spaces: "3, -1,2" gives {3,-1,2}. Any part that is missing stays
    /// 0, and anything after the third part is ignored.
    /// </summary>
    int[] ParseStringByChar(string input, string sep)
    {
        int x = 0;
        int y = 0;
        int z = 0;

        char[] letters = input.ToCharArray();

        string currentNum = "";
        int place = 1;

        for (int i = 0; i < letters.Length; i++)
        {
            if (letters[i].ToString() != sep && letters[i].ToString() != " ")
            {
                currentNum += letters[i].ToString();
            }

            if (letters[i].ToString() == sep || (i == letters.Length - 1 && currentNum != ""))
            {
                if (place == 1)
                {
                    x = int.Parse(currentNum);
                }
                else if (place == 2)
                {
                    y = int.Parse(currentNum);
                }
                else if (place == 3)
                {
                    z = int.Parse(currentNum);
                    break;
                }
                currentNum = "";
                place++;
            }

        }

        return new int[] { x, y, z };
    }

    bool checkString(string str, string cond)
    {
        if (str == cond)
        {
            return true;

        }
        return false;
    }


}
