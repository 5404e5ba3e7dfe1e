int ixdador_placeholder(void){return 0;}
