using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JugadorTests
{
    readonly Nivel nivel = new Nivel();

    [Fact]
    public void AndaUnaCasillaYLaParedLoPara()
    {
        nivel.Paso("a");
        Assert.Equal(new Vector3(41, 27, 0), nivel.jugador.transform.position);
        nivel.Paso("d");
        Assert.Equal(new Vector3(42, 27, 0), nivel.jugador.transform.position);
    }
}
