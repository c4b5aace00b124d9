// Stand-in for the remote ServicioTelratia service, which cannot be had. It answers the HTTP GETs
// the program sends to protocolo + direccionIP + "/ServicioTelratia.svc/<Operation>/<parameters>",
// computing every reply from datos.json (and mapa.png for ObtenerCoordenadas), in the shapes the
// program's parsers accept:
//   * one line, UTF-8, no trailing newline, no \u escapes;
//   * lists and records as a compact JSON string array ["a","b"] (the client splits on "\",\"");
//   * single values as "value";
//   * not found as [] or "" with status 200; 404 only for an unknown operation.
// Base64 parameters (UTF-8 text) may contain '/', so they span path segments: the data values are
// encoded the same way and compared with the raw segments joined by '/'.
// Start: dotnet run --project stubs/ServicioTelratia --urls http://127.0.0.1:5080

using System.Globalization;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http.Features;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

var datos = JsonSerializer.Deserialize<Datos>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "datos.json")),
    new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower })!;
var mapa = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "mapa.png"));

app.MapGet("/ServicioTelratia.svc/{**resto}", (HttpContext ctx) =>
{
    // Raw path after ".svc/", split on '/' keeping empty segments, each segment percent-decoded
    // on its own ('+' is a Base64 character and stays '+'). The query string is ignored.
    var ruta = ctx.Features.Get<IHttpRequestFeature>()!.RawTarget.Split('?')[0];
    var s = ruta[(ruta.IndexOf(".svc/", StringComparison.OrdinalIgnoreCase) + 5)..]
        .Split('/').Select(Uri.UnescapeDataString).ToArray();
    var op = s[0];
    var p = s[1..];
    var todo = string.Join("/", p);
    var tipo = p.FirstOrDefault();

    // ObtenerCoordenadas draws a map in the real service; here it is always the plain picture.
    if (op == "ObtenerCoordenadas")
        return Results.Bytes(mapa, "image/png");

    string? respuesta = op switch
    {
        "Version" => Texto(datos.Version),
        "ObtenerRuc" => Lista(datos.Empresas.Where(e => e.Ruc == todo).Take(1).SelectMany(e => e.Campos)),
        "PersonaNatural" => Lista(datos.Personas.Where(e => e.Cedula == todo).Take(1).SelectMany(e => e.Campos)),
        "ConsultaTramite" => Lista(datos.Tramites.Where(t => B64(t.Codigo) == todo).Take(1).SelectMany(t => t.Campos)),
        "BuscarEstructura" => Lista(datos.Estructuras.Where(e => e.Codigo == todo).Take(1).SelectMany(e => e.Campos)),
        "Provincia" => Lista(datos.Division.Select(d => d.Provincia).Distinct()),
        "Canton" => Lista(datos.Division.Where(d => d.Provincia == todo).Select(d => d.Canton).Distinct()),
        "Parroquia" => Lista(datos.Division.Where(d => p.Length == 2 && d.Provincia == p[0] && d.Canton == p[1])
            .Select(d => d.Parroquia).Distinct()),
        "RangoFrecuencia" => Lista(datos.Rangos.Where(r => r.Categoria == todo).Select(r => r.Rango)),
        "MarcaAntena" => Lista(datos.Antenas.Select(a => a.Marca).Distinct()),
        "ModeloAntena" => Lista(datos.Antenas.Where(a => B64(a.Marca) == todo).Select(a => a.Modelo).Distinct()),
        "GananciaAntena" => Lista(datos.Antenas.Where(a => Clave(a.Marca, a.Modelo) == todo)
            .Select(a => a.Ganancia + " " + a.Unidad).Distinct()),
        // {b64(marca)}/{b64(modelo)}/{ganancia}/{I|E}: I is dbi, E is dbd.
        "IdentificadorAntena" => Lista(datos.Antenas.Where(a => Medio(p, 0, 2) == Clave(a.Marca, a.Modelo)
                && MismoNumero(a.Ganancia, p[^2]) && a.Unidad == (p[^1] == "I" ? "dbi" : p[^1] == "E" ? "dbd" : null))
            .Take(1).SelectMany(a => new[] { a.EanId, a.EanIdent })),
        // {tipo}/{b64(marca)}[/{b64(modelo)}[/{rango}[/{potencia}]]]
        "MarcaEquipo" => Lista(datos.Equipos.Where(e => e.Tipo == todo).Select(e => e.Marca).Distinct()),
        "ModeloEquipo" => Lista(datos.Equipos.Where(e => e.Tipo == tipo && B64(e.Marca) == Medio(p, 1, 0))
            .Select(e => e.Modelo).Distinct()),
        "FrecuenciaEquipo" => Lista(datos.Equipos.Where(e => e.Tipo == tipo && Clave(e.Marca, e.Modelo) == Medio(p, 1, 0))
            .Select(e => e.Rango).Distinct()),
        "PotenciaEquipo" => Lista(datos.Equipos.Where(e => e.Tipo == tipo && Clave(e.Marca, e.Modelo) == Medio(p, 1, 1)
            && MismoRango(e.Rango, p[^1])).Select(e => e.Potencia).Distinct()),
        "IdentidadEquipo" => Texto(datos.Equipos.FirstOrDefault(e => e.Tipo == tipo && Clave(e.Marca, e.Modelo) == Medio(p, 1, 2)
            && MismoRango(e.Rango, p[^2]) && MismoNumero(e.Potencia, p[^1]))?.Codigo ?? ""),
        _ => null
    };
    return respuesta is null ? Results.NotFound() : Results.Text(respuesta, "application/json; charset=utf-8", new UTF8Encoding(false));
});

app.Run();

// Compact JSON string array and JSON string, written by hand: the values hold no '"', '\' or line breaks.
static string Lista(IEnumerable<string> valores) => "[" + string.Join(",", valores.Select(Texto)) + "]";
static string Texto(string valor) => "\"" + valor + "\"";

static string B64(string valor) => Convert.ToBase64String(Encoding.UTF8.GetBytes(valor));
static string Clave(string marca, string modelo) => B64(marca) + "/" + B64(modelo);

// Segments from 'desde' up to 'finales' before the end, joined by '/'; null when there are too few.
static string? Medio(string[] p, int desde, int finales) =>
    p.Length > desde + finales ? string.Join("/", p[desde..^finales]) : null;

static bool MismoNumero(string a, string b) => Numero(a) is decimal x && Numero(b) == x;
static decimal? Numero(string v) =>
    decimal.TryParse(v.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var n) ? n : null;
static bool MismoRango(string a, string b) => a.Replace(',', '.').Replace(" ", "") == b.Replace(',', '.').Replace(" ", "");

record Datos(string Version, List<Empresa> Empresas, List<Persona> Personas, List<Tramite> Tramites,
    List<Division> Division, List<Estructura> Estructuras, List<RangoFrecuencia> Rangos,
    List<Antena> Antenas, List<Equipo> Equipos);

record Empresa(string Ruc, string AdId, string AdManNumber, string RazonSocial, string Direccion, string Ciudad,
    string Provincia, string Telefono, string Correo, string RepNombres, string RepApellidos, string RepCedula,
    string RepCargo, string RepCorreo)
{
    // The 13 pieces ObtenerRuc answers, in the order the forms read them.
    public string[] Campos => [AdId, AdManNumber, RazonSocial, Direccion, Ciudad, Provincia, Telefono, Correo,
        RepNombres, RepApellidos, RepCedula, RepCargo, RepCorreo];
}

record Persona(string Cedula, string AdId, string AdManNumber, string Nombre, string Direccion, string Ciudad,
    string Provincia, string Telefono, string Correo)
{
    public string[] Campos => [AdId, AdManNumber, Nombre, Direccion, Ciudad, Provincia, Telefono, Correo];
}

record Tramite(string Codigo, string Numero, DateTime Fecha)
{
    // The date as WCF's JSON writer sent it, "MM\/dd\/yyyy HH:mm:ss": the forms split on ',' and
    // rebuild yyyy-MM-dd from it.
    public string[] Campos => [Numero, Fecha.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture).Replace("/", "\\/")];
}

record Division(string Provincia, string Canton, string Parroquia);

record Estructura(string Codigo, double Latitud, double Longitud, string AlturaSnm, string AlturaEstructura,
    string Localidad, string Provincia, string Canton, string Parroquia, string SidId, string Tipo)
{
    // The 16 pieces BuscarEstructura answers: latitude and longitude as degrees, minutes, seconds
    // ("12,50") and hemisphere, then the heights, the place, the SID id and the structure type.
    public string[] Campos => [.. Gms(Latitud), Latitud < 0 ? "S" : "N", .. Gms(Longitud), Longitud < 0 ? "W" : "E",
        AlturaSnm, AlturaEstructura, Localidad, Provincia, Canton, Parroquia, SidId, Tipo];

    static string[] Gms(double grados)
    {
        var t = Math.Round((decimal)Math.Abs(grados) * 3600, 2);
        return [((int)(t / 3600)).ToString("00"), ((int)(t % 3600 / 60)).ToString("00"),
            (t % 60).ToString("00.00", CultureInfo.InvariantCulture).Replace('.', ',')];
    }
}

record RangoFrecuencia(string Categoria, string Rango);

record Antena(string Marca, string Modelo, string Ganancia, string Unidad, string EanId, string EanIdent);

record Equipo(string Tipo, string Marca, string Modelo, string Rango, string Potencia, string Codigo);
