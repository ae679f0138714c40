/*
 * Contract for configs that are rebuilt from a table's header row and its data rows.
 */
using System.Collections.Generic;

/// <summary>
/// 配置类接口
/// </summary>
public interface IConfig
{
    void ReSetData(List<string> headContents, List<List<string>> data);
}
