/*
 * Creates one instance of each of ten cache types when the class is initialized and exposes them
 * through get-only static properties, so every caller shares the same instances and none can be
 * swapped. Creating a cache does not fill it: ClienteFornecedorCache, UnidadeDeNegocioCache and
 * ContaContabilCache fetch their rows only on the first lookup.
 */
namespace Facilities.Caches
{
    /// <summary>
    /// The one instance of each cache that the screens share.
    /// </summary>
    public static class Cache
    {
        public static AnoAgricolaCache AnoAgricolaCache { get; } = new AnoAgricolaCache();
        public static EmpresaCache EmpresaCache { get; } = new EmpresaCache();
        public static GrupoDeEstoqueCache GrupoDeEstoqueCache { get; } = new GrupoDeEstoqueCache();
        public static LocalDeArmazenagemCache LocalDeArmazenagemCache { get; } = new LocalDeArmazenagemCache();
        public static MoedaCache MoedaCache { get; } = new MoedaCache();
        public static ParametroDeSistemaCache ParametroDeSistemaCache { get; } = new ParametroDeSistemaCache();
        public static UnidadeDeMedidaCache UnidadeDeMedidaCache { get; } = new UnidadeDeMedidaCache();
        public static ClienteFornecedorCache ClienteFornecedorCache { get; } = new ClienteFornecedorCache();
        public static UnidadeDeNegocioCache UnidadeDeNegocioCache { get; } = new UnidadeDeNegocioCache();
        public static ContaContabilCache ContaContabilCache { get; } = new ContaContabilCache();
    }
}
