/*
 * Converts a serialized JSON document into TextureInfos records. Parse walks the "textureInfos"
 * array, ParseTextureInfos builds one record from its "textureChunks" array, and ParseTextureChunk
 * builds each chunk. Both builders catch any exception and return null, and those nulls are added
 * to the lists as they are, so callers can receive null records and records that hold null chunks.
 * Optional fields fall back to defaults: an empty name, isRamp false, and texture coordinates of
 * zero with a size of one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Json.Parser;
using Prisaro.Type.Customization;
using Prisaro.Type.Enum;

namespace Prisaro.Parser
{
    public class TextureInfosParser : AbstractParser<TextureInfos>
    {
        /// <summary>
        /// Field names for the root array and for the fields of each texture info record.
        /// </summary>
        public static readonly string TEXTURE_INFO_ROOT = "textureInfos";
        public static readonly string TEXTURE_INFO_ID = "id";

        public static readonly string TEXTURE_INFO_NAME = "name";

        /// <summary>
        /// Field names read from each element of a record's textureChunks array.
        /// </summary>
        public static readonly string TEXTURE_CHUNK_ROOT = "textureChunks";
        public static readonly string TEXTURE_CHUNK_ASSETBUNDLE_NAME = "assetBundleName";
        public static readonly string TEXTURE_CHUNK_COORDINATES = "coordinates";
        public static readonly string TEXTURE_CHUNK_FULLNAME = "fullName";
        public static readonly string TEXTURE_CHUNK_RAMP = "isRamp";
        public static readonly string TEXTURE_CHUNK_SIZE = "size";
        public static readonly string TEXTURE_CHUNK_TARGET = "subCategory";

        /// <summary>
        /// The output keeps the input order and has one entry per JSON element, including null
        /// entries for records that failed.
        /// </summary>
        public override List<TextureInfos> Parse(string textureInfosSerialized)
        {
            JSON json = new JSON();
            json.serialized = textureInfosSerialized;
            List<TextureInfos> textureInfosList = new List<TextureInfos>();
            List<JSON> textureInfosSerializedJSONs = new List<JSON>(json.ToArray<JSON>(TEXTURE_INFO_ROOT));
            for (int i = 0; i < textureInfosSerializedJSONs.Count; ++i)
            {
                textureInfosList.Add(ParseTextureInfos(textureInfosSerializedJSONs[i]));
            }
            return textureInfosList;
        }

        public static TextureInfos ParseTextureInfos(JSON textureInfosSerializedJSON)
        {
            // Chunks are parsed before the try block, so an exception while reading the
            // textureChunks array itself leaves this method instead of producing null.
            List<TextureChunk> textureChunkList = new List<TextureChunk>();
            List<JSON> textureChunksSerializedJSON = new List<JSON>(textureInfosSerializedJSON.ToArray<JSON>(TEXTURE_CHUNK_ROOT));
            for (int i = 0; i < textureChunksSerializedJSON.Count; ++i)
            {
                textureChunkList.Add(ParseTextureChunk(textureChunksSerializedJSON[i]));
            }

            try
            {
                // An exception while reading id sends control to the catch, and the whole record
                // becomes null. A missing name becomes string.Empty.
                TextureInfos texInfo = new TextureInfos(
                    textureInfosSerializedJSON.ToUInt32(TEXTURE_INFO_ID),
                    textureInfosSerializedJSON.fields.ContainsKey(TEXTURE_INFO_NAME) ? textureInfosSerializedJSON.ToString(TEXTURE_INFO_NAME) : string.Empty,
                    textureChunkList
                );
                return texInfo;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static private TextureChunk ParseTextureChunk(JSON textureChunkSerializedJSON)
        {
            try
            {
                // The chunk starts with coordinates Vector2.zero and size Vector2.one, and
                // subCategory is cast straight to ItemSubCategoryType.
                TextureChunk textureChunk = new TextureChunk(
                    textureChunkSerializedJSON.ToString(TEXTURE_CHUNK_FULLNAME),
                    textureChunkSerializedJSON.ToString(TEXTURE_CHUNK_ASSETBUNDLE_NAME),
                    (ItemSubCategoryType)textureChunkSerializedJSON.ToInt(TEXTURE_CHUNK_TARGET),
                    textureChunkSerializedJSON.fields.ContainsKey(TEXTURE_CHUNK_RAMP) ? textureChunkSerializedJSON.ToBoolean(TEXTURE_CHUNK_RAMP) : false,
                    Vector2.zero,
                    Vector2.one
                );

                // Both arrays must be present to replace the defaults; if only one is present, the
                // chunk keeps zero and one. Each array needs at least two values or the indexing
                // throws and the chunk becomes null. For example, coordinates [0.5, 0.25] with
                // size [0.5, 0.5] give (0.5, 0.25) and (0.5, 0.5).
                if (textureChunkSerializedJSON.fields.ContainsKey(TEXTURE_CHUNK_COORDINATES)
                    && textureChunkSerializedJSON.fields.ContainsKey(TEXTURE_CHUNK_SIZE))
                {
                    float[] texCoords = textureChunkSerializedJSON.ToArray<float>(TEXTURE_CHUNK_COORDINATES);
                    float[] texSize = textureChunkSerializedJSON.ToArray<float>(TEXTURE_CHUNK_SIZE);
                    textureChunk.textureCoordinates = new Vector2(texCoords[0], texCoords[1]);
                    textureChunk.textureSize = new Vector2(texSize[0], texSize[1]);
                }
                return textureChunk;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
