/*
 * Declares a class with no fields that implements IUnityThreadUtils and IServiceComponent; its
 * parameterless constructor does nothing.
 */
using Unity.Services.Core.Internal;
using UnityEngine;

namespace Unity.Services.Core.Threading.Internal
{
    class UnityThreadUtilsInternal : IUnityThreadUtils, IServiceComponent
    {
        public UnityThreadUtilsInternal()
        {
        }
    }
}
