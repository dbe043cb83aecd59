namespace Evsano.API.Client.DTO
{
    /// <summary>
    /// Minimal client context holding an id and a name.
    /// </summary>
    public class ContextDTO
    {
        //#-s-#
        //#+m+#Identifiant du client#-m-#
        public int Id { get; set; }
		
        //#-s-#
        //#+m+#Nom du client#-m-#
        public string Name { get; set; }
    }
}
