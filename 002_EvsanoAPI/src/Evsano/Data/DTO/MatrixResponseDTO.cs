/*
 * One response cell: the matrix position, the mention number, the response text and the open-end
 * text.
 */
namespace Evsano.Data.DTO {
    public class MatrixResponseDTO  {

        public MatrixResponseDTO() {

        }

        public int Matrix { get; set; }

        public int Mention { get; set; }

        public string Response { get; set; }

        public string OpenEnd { get; set; }

    }

}
