namespace PRIDARO.ServicioTelratia
{
    // The data contracts that IServicioTelratia names; no caller reads a member of them.
    public class AntenaData
    {
    }

    public class EmpresaData
    {
    }

    public class ProfesionalData
    {
    }
}
