/*
 * Carries the outcome of a share action: whether it succeeded and which share type was used, set
 * once in the constructor and read-only after.
 */
using System;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Type
{
    public class ShareResponse
    {
        private bool _success;
        private ShareType _shareType;

        public ShareResponse(bool success, ShareType shareType)
        {
            _success = success;
            _shareType = shareType;
        }

        public bool success { get { return this._success; } }
        public ShareType shareType { get { return this._shareType; } }
    }
}
