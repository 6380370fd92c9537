using UnityEngine;

/// <summary>
/// Asset holding rows of ints, each row wrapped so Unity can serialize it.
/// </summary>
public class MFOArrayOfArray : ScriptableObject {

    [System.Serializable]
    public class MFOArray { public int[] array; }
    public MFOArray[] array;  

}
