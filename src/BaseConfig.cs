/*
 * Abstract ScriptableObject base for table configs: the public ReSetData passes a header row and
 * the data rows unchanged to the subclass's ReSet.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseConfig : ScriptableObject ,IConfig {

    internal abstract void ReSet(List<string> headContents, List<List<string>> data);

    public void ReSetData(List<string> headContents, List<List<string>> data) {
        this.ReSet(headContents, data);
    }
}
