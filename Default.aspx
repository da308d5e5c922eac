<%@ Page Language="C#" %>
<html>
<body>
<h1><%: Context.Items["company"] %></h1>
</body>
</html>
