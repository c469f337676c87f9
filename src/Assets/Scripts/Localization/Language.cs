/*
 * Pairs one language's text asset with a flag for reversing its strings.
 */
using System;
using UnityEngine;

[Serializable]
public class Language {

    public TextAsset textData;
    
    public bool reversed;

}
