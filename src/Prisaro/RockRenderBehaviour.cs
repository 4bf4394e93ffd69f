/*
 * Declares light, layer mask and light direction fields for a component that Unity also runs in
 * edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prisaro
{
    [ExecuteInEditMode]
    public class RockRenderBehaviour : MonoBehaviour
    {
        private List<Light> _lights;

        private int _rockLayermask = -1;
        private Vector4 _rockLightDir = Vector4.zero;
    }
}
