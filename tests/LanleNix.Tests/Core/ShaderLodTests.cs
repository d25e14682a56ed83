using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Core
{
    // The shader level of detail an entity's quality setting allows: the higher the quality, the
    // richer the shaders it may use.
    public class ShaderLodTests
    {
        [Fact]
        public void TheHighestQualityAllowsTheRichestShadersAndTheLowQualityThePlainest()
        {
            GameObject entity = new GameObject("Entity");
            Shader shader = Shader.Find("ShaderLodTests");
            entity.AddComponent<MeshRenderer>().sharedMaterial = new Material(shader);
            try
            {
                Utility.ChangeEntityShaderLod(entity, 0);
                Assert.Equal(300, shader.maximumLOD);
                Utility.ChangeEntityShaderLod(entity, 2);
                Assert.Equal(100, shader.maximumLOD);
            }
            finally
            {
                Object.Destroy(entity);
                PlayerLoop.RunFrame();
            }
        }
    }
}
