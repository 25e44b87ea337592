/*
 * Adds no members; it only closes BaseResourceManager over its own type.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;
namespace jp.co.Fentatro.CQHandG.Common
{
    public class ExResourceManager : BaseResourceManager<ExResourceManager>
    {
    }
}
