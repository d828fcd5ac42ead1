using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Message coming from an UniWebView.
/// It contains a url scheme, a path and arguments.
///  
/// For example, uniwebview://path?key1=value1&key2=value2
/// scheme = "uniwebview"
/// path = "/path"
/// args = { "key1":"value1", "key2":"value2" }
/// </summary>
public struct UniWebViewMessage
{
    /// <summary>
    /// Create a new message.
    /// This usually should not be called explicitly. Instead, UniWebView.EmitJavaScriptMessage should be used.
    /// </summary>
    /// <param name="rawMessage">The raw message without decoding.</param>
    public UniWebViewMessage(string rawMessage) : this()
    {
        this.rawMessage = rawMessage;
        
        string[] seperator = new string[]{"://"};
        
        // With no "://", scheme, path and args stay null and only an error is logged.
        string[] temp = rawMessage.Split (seperator, System.StringSplitOptions.None);
        if (temp.Length >= 2) {
            scheme = temp[0];
            
            string joined = string.Empty;
            for (int i = 1; i < temp.Length; i++)
            {
                joined += temp[i];
            }
            
            seperator = new string[]{"?"};
            temp = joined.Split(seperator,System.StringSplitOptions.None);
            
            // The path is the text before the first "?". Text after a second "?" is dropped.
            path = temp[0];
            
            args = new Dictionary<string, string>();
            if (temp.Length > 1) {
                seperator = new string[]{"&"};
                string[] argStringSet = temp[1].Split(seperator,System.StringSplitOptions.None);
                
                foreach (string arg in argStringSet) {
                    
                    seperator = new string[]{"="};
                    string[] kv = arg.Split(seperator,System.StringSplitOptions.None);
                    if (kv.Length > 1)
                    {
                        args[kv[0]] = WWW.UnEscapeURL(kv[1]);
                    }
                }
            }
        } else {
            Debug.LogError ("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }

    /// <summary>
    /// The raw message received.
    /// </summary>	
    public string rawMessage{ get; private set; }
    /// <summary>
    /// Scheme of the message received. Defined by client.
    /// </summary>
    public string scheme { get; private set; }
    /// <summary>
    /// Path of the message received. Defined by client.
    /// </summary>
    public string path { get; private set; }
    /// <summary>
    /// Full arguments with key/values. Arguments are in URL form (key=value).
    /// </summary>
    public Dictionary<string, string> args { get; private set; }
}
